/*
 * Adds an overridable Deleted flag to info objects; without an override it always reads false.
 */
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public abstract class CoreInfoDeletable : CoreInfo
    {
        #region Deleted (bool)

        public virtual bool Deleted { get; }

        #endregion
    }
}
