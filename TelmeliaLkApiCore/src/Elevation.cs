using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.MC.Requests;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Provides methods for operations on one elevation.
    /// </summary>
    public class Elevation : CoreObject<ElevationInstanceInfo, Project>
    {
        /// <summary>
        /// The base constructor runs before this check, so a null parent is rejected only after the
        /// base has seen it; this type always needs a project to refresh and search in
        /// SetParameter.
        /// </summary>
        protected internal Elevation(Service.SC.IApiService service, Guid coreObjectId, Project parent, ElevationInfo coreInfo) :
            base(service, coreObjectId, parent, coreInfo)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
        }

        /// <summary>
        /// Get a elevation instance by given info.
        /// </summary>
        /// <param name="elevationInstanceInfo">Info of elevation instance to get a fitting object for.</param>
        /// <returns>An object interface to the specified elevation instance.</returns>
        public ElevationInstance GetElevationInstance(ElevationInstanceInfo elevationInstanceInfo)
        {
            // The cast assumes every child created for this object comes from CreateNewChild,
            // which only builds ElevationInstance objects.
            return (ElevationInstance) GetChildCoreObject(elevationInstanceInfo);
        }

        /// <summary>
        /// Create an elevation insance
        /// </summary>
        /// <returns>The created elevation instance</returns>
        public virtual ElevationInstanceInfo CreateElevationInstance()
        {
            // When using elevations detached from projects, this method is not supported yet.
            throw new NotSupportedException("Currently not supported in non-UI mode.");
        }

        /// <summary>
        /// Deletes the instance from the project.
        /// </summary>
        /// <param name="elevationInstanceInfo">The elevation instance info.</param>
        public virtual void DeleteElevationInstance(ElevationInstanceInfo elevationInstanceInfo)
        {
            // When using elevations detached from projects, this method is not supported yet.
            throw new NotSupportedException("Currently not supported in non-UI mode.");
        }

        /// <summary>
        /// Get the thumbnail of the elevation.
        /// </summary>
        /// <param name="target">The stream to write the picture to.</param>
        /// <param name="settings">The options how to format the picture</param>
        /// <exception cref="System.Exception">Throws exception if getting thumbnail fails.</exception>
        public void GetThumbnail(Stream target, GraphicSettings settings)
        {
            // Elevation and version identifiers come from the cached CoreInfo, so after a
            // parameter change the request only uses the new version once SetParameter has
            // replaced CoreInfo.
            var response =
                _apiService.ElevationThumbnail(new GraphicSettingsRequest
                {
                    CoreObjectId = CoreObjectId,
                    ElevationGuid = ((ElevationInfo) CoreInfo).LkElevationGuid,
                    ElevationVersionGuid = ((ElevationInfo) CoreInfo).LkVersionGuid,
                    Format = settings.Format,
                    Parameters = settings.Parameters,
                    Verbose = false,
                    View = settings.View
                });

            // A failed call throws before the target stream is touched, so the caller's stream
            // keeps its earlier content and position.
            if (!response.Success)
            {
                throw new Exception(string.Format("Getting thumbnail failed: {0}", response.ErrorMessage));
            }
            
            // when there is no thumbnail, the service returns no stream data
            if (response.StreamData == null)
            {
                return;
            }

            // Copying starts at the source's current position and appends at the target's current
            // position; the target is then rewound so the caller can read from the start, which
            // needs a seekable target.
            using (response.StreamData)
            {
                response.StreamData.CopyTo(target);
            }
            target.Seek(0, SeekOrigin.Begin);
        }
        
        /// <summary>
        /// Get the drawing of the elevation.
        /// </summary>
        /// <param name="settings">The options how to format the picture</param>
        /// <returns>Returns the stream of the picture.</returns>
        public Stream GetDrawing(GraphicSettings settings)
        {
            // Unlike GetThumbnail, the service stream is handed back as is, so the caller owns it
            // and it may be null when there is no drawing.
            var response =
                _apiService.GetElevationDrawing(new GetElevationDrawingRequest
                {
                    CoreObjectId = CoreObjectId,
                    ElevationGuid = ((ElevationInfo) CoreInfo).LkElevationGuid,
                    ElevationVersionGuid = ((ElevationInfo) CoreInfo).LkVersionGuid,
                    Format = settings.Format,
                    Parameters = settings.Parameters,
                    Verbose = false,
                    View = settings.View
                });

            if (!response.Success)
            {
                throw new Service.DC.ApiException(string.Format("Get drawing failed: {0}", response.ErrorMessage));
            }
            return response.StreamData;
        }

        /// <summary>
        /// Get the GAEB-document of the elevation.
        /// </summary>
        /// <param name="target">The stream to write the GDZ document to.</param>
        /// <param name="settings">The options how to create the document</param>
        /// <exception cref="System.Exception">Throws exception if getting GDZ document fails.</exception>
        public void GetGdz(Stream target, GdzSettings settings)
        {
            // GdzSettings carries no members, so the settings argument does not affect the request
            // and the format is always sent as an empty string.
            var response =
                _apiService.ElevationGdz(new GdzSettingsRequest
                {
                    CoreObjectId = CoreObjectId,
                    ElevationGuid = ((ElevationInfo)CoreInfo).LkElevationGuid,
                    ElevationVersionGuid = ((ElevationInfo)CoreInfo).LkVersionGuid,
                    Format = "",
                    Verbose = false
                });

            if (!response.Success)
            {
                throw new Exception(string.Format("Getting gdz failed: {0}", response.ErrorMessage));
            }

            // when there is no gdz, the service returns no stream data
            if (response.StreamData == null)
            {
                return;
            }

            // Same copy-then-rewind rule as for the thumbnail: the target must be seekable, and it
            // is rewound to position zero even if it held data before.
            using (response.StreamData)
            {
                response.StreamData.CopyTo(target);
            }
            target.Seek(0, SeekOrigin.Begin);
        }
        
        /// <summary>
        /// Returns the elevation parts list (EPL file).
        /// </summary>
        /// <returns>The raw content of the ELP file.</returns>
        public Stream GetPartsList()
        {
            // The returned stream may be null, and its disposal is left to the caller.
            var response =
                _apiService.GetElevationPartsList(new GetElevationPartsListRequest
                {
                    CoreObjectId = CoreObjectId,
                    ElevationGuid = ((ElevationInfo) CoreInfo).LkElevationGuid,
                    ElevationVersionGuid = ((ElevationInfo) CoreInfo).LkVersionGuid,
                    Verbose = false
                });

            if (!response.Success)
            {
                throw new Service.DC.ApiException(string.Format("Getting elevation piece list failed: {0}", response.ErrorMessage));
            }
            return response.StreamData;
        }

        /// <summary>
        /// Get all ElevationEditModes of the elevation.
        /// </summary>
        /// <returns>List of the ElevationEditModes.</returns>
        public IList<ElevationEditMode> GetAvailableElevationEditModes()
        {
            var response = _apiService.GetAvailableElevationEditModes(new BaseMethodRequest
            {
                CoreObjectId = CoreObjectId
            });
            if (!response.Success)
            {
                // The message carries the core object id, not the service error text, and names
                // element types although edit modes are requested.
                throw new Exception(string.Format("Getting available element types failed: {0}", CoreObjectId));
            }

            var types = new List<ElevationEditMode>();

            // Each internal info is wrapped one to one, so an empty Infos gives an empty list.
            foreach (var editModeInternal in response.Infos)
            {
                types.Add(new ElevationEditMode(editModeInternal));
            }

            return types;
        }

        /// <summary>
        /// Get number of non-deleted instances of the elevation.
        /// </summary>
        /// <returns>Count of the instances of the elevation.</returns>
        public int ElevationInstanceAmount()
        {
            // Reading Infos may call the service on first use, so counting can throw; deleted
            // instances are skipped, e.g. three infos with one deleted give 2.
            var amount = 0;
            foreach(var instance in Infos)
            {
                if (!instance.Deleted)
                {
                    amount++;
                }
            }
            return amount;
        }


        /// <summary>
        /// Set a parameter to the elevation.
        /// </summary>
        /// <param name="key">Parameter key</param>
        /// <param name="value">Parameter value</param>
        /// <exception cref="System.Exception">Throws exception if setting gaeb elevation parameters fails.</exception>
        public ElevationInfo SetParameter(string key, object value)
        {
            var response =
                _apiService.SetElevationParameter(new SetParameterRequest
                {
                    CoreObjectId = CoreObjectId,
                    Key = key,
                    Value = value
                });

            if (!response.Success)
            {
                throw new Exception(string.Format("Set elevation parameter failed: {0}", response.ErrorMessage));
            }

            // The project's cached list is dropped first so the search below reads fresh infos
            // from the service, including a possibly new version identifier.
            Parent.RefreshInfos();

            // The match uses the elevation identifier, not the version identifier, because the
            // version may change when a parameter is set.
            var lkGuid = ((ElevationInfo) CoreInfo).LkElevationGuid;
            foreach(var currentInfo in Parent.Infos)
            {
                if (currentInfo.LkElevationGuid == lkGuid)
                {
                    // Replacing CoreInfo keeps later drawing, thumbnail and parts-list requests on
                    // the updated version.
                    CoreInfo = currentInfo;
                    return currentInfo;
                }
            }

            // Reached when the refreshed project no longer lists this elevation; the parameter has
            // already been set on the service at this point.
            throw new Exception(string.Format("Elevation is not included in the info list. LkGuid: {0}", lkGuid));
        }

        #region Overrides

        protected internal override Service.MC.Responses.CoreInfoResponse GetInfoResponse()
        {
            return _apiService.GetElevationInstanceInfos(new GetElevationInstanceInfosRequest(CoreObjectId));
        }

        protected internal override CoreObjectBase CreateNewChild(ICoreInfo coreInfo)
        {
            // The cast relies on this object's infos being ElevationInstanceInfo, which
            // GetInfoResponse supplies.
            var elevationInstanceInfo = (ElevationInstanceInfo) coreInfo;
            var response =
                _apiService.GetElevationInstance(
                    new ElevationCoreObjectRequest
                    {
                        CoreObjectId = CoreObjectId, 
                        ElevationInstanceGuid = elevationInstanceInfo.LkElevationInstanceGuid
                    });

            if (!response.Success)
            {
                throw new Service.DC.ApiException(string.Format("Getting elevation instance failed: {0}", response.ErrorMessage));
            }
            // The child is bound to the new core object id the service returns, not to the id in
            // the info.
            return new ElevationInstance(_apiService, response.NewCoreObjectId, this, elevationInstanceInfo);
        }

        #endregion
    }
}
