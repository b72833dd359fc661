/*
 * Wraps one project on the service side and hands out its elevations. Each operation builds a
 * request keyed by this object's CoreObjectId and sends it through _apiService. It throws
 * ApiException when the response reports no success. After an elevation is created or deleted,
 * RefreshInfos reloads the inherited Infos list, and any result is then looked up there by its Lk
 * guid. CreateNewChild overrides the base hook that builds child Elevation objects. The basic
 * operations offered here allow only Delete, and only for elevations listed in this project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    public class Project : CoreObject<ElevationInfo, ProjectCenter>
    {
        public Project(IApiService apiService, Guid coreObjectId, ProjectCenter parent, ProjectInfo coreInfo)
            : base(apiService,coreObjectId, parent, coreInfo)
        {
        }

        public Elevation GetElevation(ElevationInfo elevationInfo)
        {
            return (Elevation)GetChildCoreObject(elevationInfo);
        }

        /// <summary>
        /// Wraps the create call in AsyncServiceCall.WrapAsync. On success it refreshes Infos and
        /// returns the info matching response.LkGuid. A failed call (Success false) throws. A
        /// completed call whose OperationStatus is not Success returns null instead, so callers
        /// must check for null.
        /// </summary>
        public ElevationInfo CreateLkElevation(string elevationName, ElementType elementType, string shortDescription, double amount, bool isAlternative)
        {
            var response = new AsyncServiceCall().WrapAsync(() => _apiService.CreateElevation(new NewElevationRequest
            {
                CoreObjectId = CoreObjectId,
                ElementTypeId = elementType.ElementTypeId,
                ElevationName = elevationName,
                ShortDescription = shortDescription,
                Amount = amount,
                Alternative = isAlternative
            }));


            if (!response.Success)
            {
                throw new ApiException(string.Format("Creating elevation failed: {0}", response.ErrorMessage));
            }

            if (response.OperationStatus != OperationStatus.Success)
            {
                return null;
            }

            // The refresh must come first; without it the new elevation is not yet in Infos and
            // GetElevationFromLkGuid would throw.
            RefreshInfos();
            return GetElevationFromLkGuid(response.LkGuid);
        }

        [Obsolete("Please use GetBasicOperations and ExecuteBasicOperation instead.")]
        public void DeleteLkElevation(ElevationInfo elevationInfo)
        {
            var response = _apiService.DeleteElevation(new DeleteRequest
            {
                CoreObjectId = CoreObjectId,
                LkGuid = elevationInfo.LkElevationGuid
            });

            if (!response.Success)
            {
                throw new ApiException(string.Format("Deleting elevation failed: {0}", response.ErrorMessage));
            }

            RefreshInfos();
        }

        /// <summary>
        /// Linear search of the cached Infos. It throws rather than returning null when no
        /// elevation has the guid, for example when Infos was not refreshed after a change.
        /// </summary>
        protected ElevationInfo GetElevationFromLkGuid(Guid lkElevationGuid)
        {
            foreach (var elevationInfo in Infos)
            {
                if (elevationInfo.LkElevationGuid == lkElevationGuid)
                {
                    return elevationInfo;
                }
            }

            throw new ApiException(string.Format("Elevation is not included in the info list. LkGuid: {0}",
                lkElevationGuid));
        }


        /// <summary>
        /// Copies each service report category into a ReportCategory with a new ReportItem for
        /// every item; a category without items gets an empty list.
        /// </summary>
        public IList<ReportCategory> GetAvailableUserReports()
        {
            var response = _apiService.GetAvailableUserReports(new BaseMethodRequest
            {
                CoreObjectId = CoreObjectId
            });


            if (!response.Success)
            {
                throw new ApiException(string.Format("Getting available printout types failed: {0}", CoreObjectId));
            }

            IList<ReportCategory> reportCategories = new List<ReportCategory>();

            foreach (var category in response.Infos)
            {
                var reportItems = new List<ReportItem>();
                foreach (var item in category.ReportItems)
                {
                    reportItems.Add(new ReportItem(item));
                }

                reportCategories.Add(new ReportCategory(category,reportItems));
            }

            return reportCategories;
        }


        /// <summary>
        /// Casts the info to ElevationInfo, which throws InvalidCastException for any other info
        /// type. It then asks the service to open that elevation version and builds the wrapper
        /// from the returned core object id.
        /// </summary>
        protected internal CoreObjectBase CreateNewChildBase(ICoreInfo coreInfo)
        {
            var elevationInfo = (ElevationInfo)coreInfo;

            var response = _apiService.GetElevation(new ProjectCoreObjectRequest
            {
                CoreObjectId = CoreObjectId,
                LkElevationGuid = elevationInfo.LkElevationGuid,
                LkElevationVersionGuid = elevationInfo.LkVersionGuid
            });

            if (!response.Success)
            {
                throw new ApiException(string.Format("Creating elevation failed: {0}", response.ErrorMessage));
            }

            return GetElevationObject(response.NewCoreObjectId, elevationInfo);
        }

        /// <summary>
        /// Virtual so a derived project can return its own Elevation subclass for the same id and
        /// info.
        /// </summary>
        protected virtual CoreObjectBase GetElevationObject(Guid newCoreObjectId, ElevationInfo elevationInfo)
        {
            return new Elevation(_apiService, newCoreObjectId, this, elevationInfo);
        }

        protected internal override CoreObjectBase CreateNewChild(ICoreInfo coreInfo)
        {
            return CreateNewChildBase(coreInfo);
        }

        protected internal override CoreInfoResponse GetInfoResponse()
        {
            return _apiService.GetElevationInfos(new GetElevationInfosRequest(CoreObjectId));
        }

        /// <summary>
        /// An empty phase is sent when none is given; the number comes back from the service as a
        /// string.
        /// </summary>
        public string GetNextPositionNumber(string phase = "")
        {
            var response = _apiService.GetNextPositionNumber(new GetNextPositionNumberRequest
            {
                CoreObjectId = CoreObjectId,
                Phase = phase
            });

            if (!response.Success)
            {
                throw new ApiException(string.Format("GetNextPositionNumber failed: {0}", response.ErrorMessage));
            }

            return response.PositionNumber;
        }


        /// <summary>
        /// Once the server accepts the value, the parent ProjectCenter's list is reloaded. The
        /// entry with this project's LkProjectGuid then replaces CoreInfo, so this object holds the
        /// updated values. It throws if the project is no longer in the parent's list.
        /// </summary>
        public ProjectInfo SetParameter(string key, object value)
        {
            var response = _apiService.SetProjectParameter(new SetParameterRequest
            {
                CoreObjectId = CoreObjectId,
                Key = key,
                Value = value
            });

            if (!response.Success)
            {
                throw new ApiException(string.Format("Set project parameter failed: {0}", response.ErrorMessage));
            }

            Parent.RefreshInfos();

            foreach (var projectInfo in Parent.Infos)
            {
                if (projectInfo.LkProjectGuid == ((ProjectInfo)CoreInfo).LkProjectGuid)
                {
                    CoreInfo = projectInfo;
                    return projectInfo;
                }
            }

            throw new ApiException(string.Format("Project is not included in the info list. LkGuid: {0}",
    ((ProjectInfo)CoreInfo).LkProjectGuid));
        }


        /// <summary>
        /// Starts from the base list and adds all four modes, but only Delete can be active. Delete
        /// is active only when sourceInfo's guid is among this project's elevations. For example,
        /// an elevation from another project gets an inactive Delete with the reason "Not part of
        /// this project".
        /// </summary>
        protected override List<BasicOperationItem> GetBasicOperationItems(ElevationInfo sourceInfo)
        {
            var basicOperations = base.GetBasicOperationItems(sourceInfo);

            var inParent =
                Infos.Any(elevationInfo => elevationInfo.LkElevationGuid == sourceInfo.LkElevationGuid);

            var notActivePartReason = inParent ? string.Empty : "Not part of this project";
            basicOperations.Add(new BasicOperationItem(BasicOperationMode.Delete, "Delete",
                "Deletes the elevation", inParent, notActivePartReason));

            notActivePartReason = "Is only availabled in UI mode";
            basicOperations.Add(new BasicOperationItem(BasicOperationMode.Copy, "Copy",
                "Copies the elevation", false, notActivePartReason));

            notActivePartReason = "Not supported";
            basicOperations.Add(new BasicOperationItem(BasicOperationMode.Move, "Move",
                "Moves the elevation", false, notActivePartReason));
            basicOperations.Add(new BasicOperationItem(BasicOperationMode.Link, "Link",
                "Links the elevation", false, notActivePartReason));

            return basicOperations;
        }

        public override ElevationInfo ExecuteBasicOperation(ElevationInfo sourceInfo, BasicOperationItem basicOperation, IDictionary<string, object> parameters)
        {
            CheckExecutingParameters(sourceInfo, basicOperation, parameters);

            // Delete is handled here and returns null because no info remains; every other mode
            // goes to the base implementation.
            if (basicOperation.Mode == BasicOperationMode.Delete)
            {
                DeleteLkElevation(sourceInfo);
                return null;
            }

            return base.ExecuteBasicOperation(sourceInfo, basicOperation, parameters);
        }
    }
}
