using System;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Info relevant for referenced Elevations instances.
    /// </summary>
    public class ElevationInstanceInfo : CoreInfo<Elevation>, ICoreInfoDeletable
    {
        private ElevationInstanceInfoInternal TypedInfoInternal
        {
            // The cast holds because the constructor takes only ElevationInstanceInfoInternal.
            get { return (ElevationInstanceInfoInternal) InfoInternal; }
        }

        /// <summary>
        /// Gets the lk elevation instance unique identifier.
        /// </summary>
        /// <value>
        /// The lk elevation instance unique identifier.
        /// </value>
        public Guid LkElevationInstanceGuid
        {
            // This identifier is what CreateNewChild sends to the service to open the matching
            // instance.
            get { return TypedInfoInternal.ElevationInstanceGuid; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ElevationInstanceInfo"/> is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if deleted; otherwise, <c>false</c>.
        /// </value>
        public bool Deleted
        {
            // ElevationInstanceAmount relies on this flag to leave deleted instances out of the
            // count.
            get { return TypedInfoInternal.Deleted; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElevationInstanceInfo"/> class.
        /// </summary>
        /// <param name="infoInternal">The info internal.</param>
        /// <param name="parent">The parent.</param>
        public ElevationInstanceInfo(ElevationInstanceInfoInternal infoInternal, Elevation parent) : base(infoInternal, parent)
        {
        }
    }
}
