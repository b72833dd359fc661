using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Base for the read-only info wrappers, holding the wrapped record.
    /// </summary>
    public abstract class CoreInfo
    {
        internal CoreInfoInternal InfoInternal { get; set; }

        #region Parent (CoreObjectBase)

        /// <summary>
        /// Gets the object that contains this object
        /// </summary>
        public CoreObjectBase Parent { get; set; }

        #endregion

    }
}
