/*
 * Read-only view of a project center's info. Name and Type come from the wrapped internal info,
 * cast to ProjectCenterInfoInternal on each access, and the parent is the LoginScope.
 */
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class ProjectCenterInfo : CoreInfo<LoginScope>
    {
        #region helper
        private ProjectCenterInfoInternal TypedInfoInternal
        {
            get { return (ProjectCenterInfoInternal)InfoInternal; }
        }
        #endregion

        public string Name
        {
            get { return TypedInfoInternal.Name; }
        }

        public ProjectType Type
        {
            get { return TypedInfoInternal.Type; }
        }

        
        public ProjectCenterInfo(ProjectCenterInfoInternal infoInternal, LoginScope parent)
            : base(infoInternal, parent)
        {
        }
    }
}
