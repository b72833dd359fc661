using System;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Thin wrapper that ties a service core object to its elevation; its operations come from
    /// CoreObjectBase.
    /// </summary>
    public class ElevationInstance : CoreObjectBase, ICoreObjectChild<Elevation>
    {
        /// <summary>
        /// Gives callers the typed elevation; the cast holds because the constructor only accepts
        /// an Elevation.
        /// </summary>
        public Elevation Parent
        {
            get { return (Elevation)ParentCore; }
        }

        protected internal ElevationInstance(IApiService service, Guid coreObjectId, Elevation parent, ElevationInstanceInfo coreInfo)
            : base(service, coreObjectId, parent, coreInfo)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
        }

        /// <summary>
        /// Explicit implementation so the non-generic interface still gives back the same parent
        /// object.
        /// </summary>
        CoreObjectBase ICoreObjectChild.Parent
        {
            get { return Parent; }
        }
    }
}
