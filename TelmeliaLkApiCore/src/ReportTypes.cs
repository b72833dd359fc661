/*
 * Read-only wrappers for report categories and the report items inside them, each reading its
 * values from the internal record it was built with; both constructors are internal, so only this
 * assembly creates them.
 */
using System.Collections.Generic;

using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class ReportCategory
    {
        internal ReportCategory(ReportCategoryInternal reportCategoryInternal, IList<ReportItem> reportItems)
        {
            InfoInternal = reportCategoryInternal;
            // The list is stored as passed and not copied, so later changes to it show through
            // ReportItems.
            ReportItems = reportItems;
        }

        /// <summary>
        /// Replacing this record changes every value the properties below return.
        /// </summary>
        protected internal ReportCategoryInternal InfoInternal { get; set; }

        public ReportCategoryType Id => InfoInternal.Category;

        public string Name => InfoInternal.Name;        

        public IList<ReportItem> ReportItems { get; }
    }

    public class ReportItem
    {
        internal ReportItem(ReportItemInternal reportItemInternal)
        {
            InfoInternal = reportItemInternal;
        }

        protected internal ReportItemInternal InfoInternal { get; set; }

        public int Id => InfoInternal.Id;

        public string Name => InfoInternal.Name;

        public int Rank => InfoInternal.Rank;

        public bool Favorite => InfoInternal.Favorite;
    }
}
