/*
 * Public read-only view of an ElementTypeInternal that only its own assembly can build. Both
 * properties read the wrapped object on every access, so later changes to it show through.
 */
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class ElementType
    {
        internal ElementType(ElementTypeInternal elementTypeInternal)
        {
            InfoInternal = elementTypeInternal;
        }

        protected internal ElementTypeInternal InfoInternal { get; set; }

        public int ElementTypeId => InfoInternal.ElementTypeId;

        public string ElementTypeName => InfoInternal.ElementTypeName;
    }
}
