using System;
using System.Collections.Generic;
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Represents an elevation.
    /// </summary>
    public class ElevationInfo : CoreInfo<Project>, ICoreInfoDeletable, ICoreInfoReportable
    {
        /// <summary>
        /// This cast holds because the constructor accepts only ElevationInfoInternal.
        /// </summary>
        private ElevationInfoInternal TypedInfoInternal
        {
            get { return (ElevationInfoInternal) InfoInternal; }
        }

        /// <summary>
        /// Gets the lk elevation unique identifier.
        /// </summary>
        /// <value>
        /// The lk elevation unique identifier.
        /// </value>
        public Guid LkElevationGuid
        {
            get { return TypedInfoInternal.ElevationGuid; }
        }

        /// <summary>
        /// Gets the lk version unique identifier.
        /// </summary>
        /// <value>
        /// The lk version unique identifier.
        /// </value>
        public Guid LkVersionGuid
        {
            get { return TypedInfoInternal.VersionGuid; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            // Name is read from the internal Number field.
            get { return TypedInfoInternal.Number; }
        }

        /// <summary>
        /// Gets the user description.
        /// </summary>
        /// <value>
        /// The user description.
        /// </value>
        public string UserDescription
        {
            get { return TypedInfoInternal.UserDescription; }
        }

        /// <summary>
        /// Gets the model description.
        /// </summary>
        /// <value>
        /// The model description.
        /// </value>
        public string ModelDescription
        {
            get { return TypedInfoInternal.ModelDescription; }
        }

        /// <summary>
        /// Gets the automatic description.
        /// </summary>
        /// <value>
        /// The automatic description.
        /// </value>
        public string AutomaticDescription
        {
            get { return TypedInfoInternal.AutomaticDescription; }
        }

        /// <summary>
        /// Gets the system description.
        /// </summary>
        /// <value>
        /// The system description.
        /// </value>
        public string SystemDescription
        {
            get { return TypedInfoInternal.SystemDescription; }
        }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public double Amount
        {
            get { return TypedInfoInternal.Amount; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ElevationInfo"/> is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if deleted; otherwise, <c>false</c>.
        /// </value>
        public bool Deleted
        {
            get { return TypedInfoInternal.Deleted; }
        }

        /// <summary>
        /// Gets the created by user.
        /// </summary>
        /// <value>
        /// The created by user.
        /// </value>
        public string CreatedByUser
        {
            get { return TypedInfoInternal.CreatedByUser; }
        }

        /// <summary>
        /// Gets the created date.
        /// </summary>
        /// <value>
        /// The created date.
        /// </value>
        public ulong CreatedDate
        {
            // Dates are passed through as raw unsigned integers, with no conversion to a date
            // type.
            get { return TypedInfoInternal.CreatedDate; }
        }

        /// <summary>
        /// Gets the last change date.
        /// </summary>
        /// <value>
        /// The last change date.
        /// </value>
        public ulong LastChangeDate
        {
            get { return TypedInfoInternal.LastChangeDate; }
        }

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public double Height
        {
            get { return TypedInfoInternal.Height; }
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public double Width
        {
            get { return TypedInfoInternal.Width; }
        }

        /// <summary>
        /// Gets the U-value.
        /// </summary>
        /// <value>
        /// The U-value.
        /// </value>
        public string UValue
        {
            get { return TypedInfoInternal.UValue; }
        }

        /// <summary>
        /// Gets the surface base element.
        /// </summary>
        /// <value>
        /// The surface base element.
        /// </value>
        public string SurfaceBaseElement
        {
            // Each surface getter dereferences the surface element, so it throws if the service
            // sends no base or frame surface.
            get { return TypedInfoInternal.SurfaceBaseElement.SurfaceName; }
        }

        /// <summary>
        /// Gets the surface base element inside RGB.
        /// </summary>
        /// <value>
        /// The surface base element inside RGB.
        /// </value>
        public int SurfaceBaseElementInsideRgb
        {
            get { return TypedInfoInternal.SurfaceBaseElement.SurfaceInsideRgb; }
        }

        /// <summary>
        /// Gets the surface base element outside RGB.
        /// </summary>
        /// <value>
        /// The surface base element outside RGB.
        /// </value>
        public int SurfaceBaseElementOutsideRgb
        {
            get { return TypedInfoInternal.SurfaceBaseElement.SurfaceOutsideRgb; }
        }

        /// <summary>
        /// Gets the surface frame element.
        /// </summary>
        /// <value>
        /// The surface frame element.
        /// </value>
        public string SurfaceFrameElement
        {
            get { return TypedInfoInternal.SurfaceFrameElement.SurfaceName; }
        }

        /// <summary>
        /// Gets the surface frame element inside RGB.
        /// </summary>
        /// <value>
        /// The surface frame element inside RGB.
        /// </value>
        public int SurfaceFrameElementInsideRgb
        {
            get { return TypedInfoInternal.SurfaceFrameElement.SurfaceInsideRgb; }
        }

        /// <summary>
        /// Gets the surface frame element outside RGB.
        /// </summary>
        /// <value>
        /// The surface frame element outside RGB.
        /// </value>
        public int SurfaceFrameElementOutsideRgb
        {
            get { return TypedInfoInternal.SurfaceFrameElement.SurfaceOutsideRgb; }
        }

        /// <summary>
        /// Gets the phase.
        /// </summary>
        /// <value>
        /// The phase.
        /// </value>
        public string Phase
        {
            get { return TypedInfoInternal.Phase; }
        }

        /// <summary>
        /// Gets the status identifier.
        /// </summary>
        /// <value>
        /// The status identifier.
        /// </value>
        public ElevationStatus StatusId
        {
            get { return TypedInfoInternal.StatusId; }
        }

        /// <summary>
        /// Gets the name of the status.
        /// </summary>
        /// <value>
        /// The name of the status.
        /// </value>
        public string StatusName
        {
            get { return TypedInfoInternal.StatusName; }
        }

        /// <summary>
        /// Gets the segment informations.
        /// </summary>
        /// <value>
        /// The segment informations.
        /// </value>
        public IList<SegmentInfo> SegmentInfos
        {
            // The internal list is returned directly, so changes a caller makes to it alter the
            // cached info.
            get { return TypedInfoInternal.SegmentInfos; }
        }

        /// <summary>
        /// Get the CloudUrn of the elevation
        /// </summary>
        public string CloudUrn
        {
            get { return TypedInfoInternal.CloudUrn; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElevationInfo" /> class.
        /// </summary>
        /// <param name="infoInternal">The elevation info internal.</param>
        /// <param name="parent">The parent.</param>
        public ElevationInfo(ElevationInfoInternal infoInternal, Project parent) : base(infoInternal, parent)
        {
        }
    }
}
