/*
 * Read-only view of one project directory, exposing Name and Path from the wrapped internal info.
 * The parent is typed as CoreObjectBase so the info can belong to either a LoginScope or a
 * ProjectCenter, with one constructor for each.
 */
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class ProjectDirectoryInfo : CoreInfo<CoreObjectBase>
    {
        #region helper
        private ProjectDirectoryInfoInternal TypedInfoInternal
        {
            get { return (ProjectDirectoryInfoInternal)InfoInternal; }
        }
        #endregion

        public string Name
        {
            get { return TypedInfoInternal.Name; }
        }
        
        public string Path
        {
            get { return TypedInfoInternal.Path; }
        }

        public ProjectDirectoryInfo(ProjectDirectoryInfoInternal infoInternal, LoginScope parent) 
            : base(infoInternal, parent)
        {
        }

        public ProjectDirectoryInfo(ProjectDirectoryInfoInternal infoInternal, ProjectCenter parent) 
            : base(infoInternal, parent)
        {
        }
    }
}
