/*
 * Exposes a project program record through read-only properties, with a category name alongside
 * the category. The constructor stores the record in the base InfoInternal, and a private property
 * casts it back so that each getter reads straight from it.
 */
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Ui
{
    public class ProjectRunnableProgramInfo : Core.CoreInfo
    {
        public ProjectRunnableProgramInfo(ProjectRunnableProgramInfoInternal info)
        {
            base.InfoInternal = info;
        }

        private ProjectRunnableProgramInfoInternal InfoInternal
        {
            // The cast fails with InvalidCastException if the internal base setter later stores a
            // different info type.
            get { return (ProjectRunnableProgramInfoInternal) base.InfoInternal; }
        }

        #region Name (string)

        public string Name
        {
            get { return InfoInternal.Name; }
        }

        #endregion

        #region Id (int)

        public int Id
        {
            get { return InfoInternal.Typ; }
        }

        #endregion

        #region Category (ProgramCategoryType)

        public ProgramCategoryType Category
        {
            get { return InfoInternal.Category; }
        }

        #endregion

        #region CategoryName (string)

        public string CategoryName
        {
            get { return InfoInternal.CategoryName; }
        }

        #endregion

    }
}
