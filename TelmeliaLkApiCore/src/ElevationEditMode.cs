/*
 * Public read-only view of an ElevationEditModeInternal that only its own assembly can build.
 * EditModeId and EditModeName read ElevationEditModeId and ElevationEditModeName live on every
 * access.
 */
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class ElevationEditMode
    {
        internal ElevationEditMode(ElevationEditModeInternal editModeInternal)
        {
            InfoInternal = editModeInternal;
        }

        protected internal ElevationEditModeInternal InfoInternal { get; set; }

        public int EditModeId => InfoInternal.ElevationEditModeId;

        public string EditModeName => InfoInternal.ElevationEditModeName;
    }
}
