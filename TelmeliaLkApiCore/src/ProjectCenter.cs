/*
 * Wraps a project directory on the service side. It lists, opens, creates, copies, moves and
 * deletes projects, and a root-type center also lists and creates subdirectories. Project infos
 * live in the inherited Infos list; directory infos live in a second InfoListContainer fed by
 * GetProjectDirectoryInfos. Each write call to _apiService is followed by a refresh of the
 * matching list and then a lookup by guid or path, so the refresh must come first. Failures throw
 * Exception carrying the service's error message. The basic operations offered depend on whether
 * the project already belongs to this center.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    public class ProjectCenter : CoreObject<ProjectInfo, LoginScope>
    {
        /// <summary>
        /// Created only for a center whose type is Root and null otherwise; ProjectDirectoryInfos
        /// then returns an empty list.
        /// </summary>
        private readonly InfoListContainer<ProjectDirectoryInfo> _projectDirectoryInfos;
        /// <summary>
        /// The directory this center stands for; its Path is the target directory for moves.
        /// </summary>
        private readonly ProjectDirectoryInfo _ownDirectoryInfo;        

        /// <summary>
        /// Opens the project named by the info on the service side and wraps the returned core
        /// object id in a Project whose parent is this center. The cast fails for any info that is
        /// not a ProjectInfo.
        /// </summary>
        protected internal override CoreObjectBase CreateNewChild(ICoreInfo coreInfo)
        {
            var projectInfo = (ProjectInfo)coreInfo;

            var response = _apiService.GetProject(new ProjectCenterCoreObjectRequest
            {
                CoreObjectId = CoreObjectId,
                Name = projectInfo.Name,
                LkProjectGuid = projectInfo.LkProjectGuid
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Creating project failed: {0}", response.ErrorMessage));
            }

            return new Project(_apiService, response.NewCoreObjectId, this, projectInfo);
        }

        protected internal override CoreInfoResponse GetInfoResponse()
        {
            return _apiService.GetProjectInfos(new GetProjectInfosRequest(CoreObjectId));
        }

        internal void RefreshProjectDirectoryInfos()
        {
            _projectDirectoryInfos.RefreshInfos();
        }

        /// <summary>
        /// Passed to the InfoListContainer in the constructor as its source of directory infos.
        /// </summary>
        internal CoreInfoResponse GetProjectDirectoryInfos()
        {
            return _apiService.GetProjectDirectoryInfo(new GetProjectDirectoryInfoRequest(CoreObjectId));
        }

        /// <summary>
        /// Searches the cached Infos, so callers refresh first; throws when no project has the
        /// guid.
        /// </summary>
        protected internal ProjectInfo GetProjectFromLkGuid(Guid lkProjectGuid)
        {
            foreach (var projectInfo in Infos)
            {
                if (projectInfo.LkProjectGuid == lkProjectGuid)
                {
                    return projectInfo;
                }
            }

            throw new Exception(string.Format("Project is not included in the info list. LkGuid: {0}",
                lkProjectGuid));
        }


        /// <summary>
        /// Both parent and projectDirectoryInfo are required, and either one being null throws
        /// ArgumentNullException. The directory list is set up only when CoreInfo's Type is Root.
        /// </summary>
        public ProjectCenter(IApiService service, Guid coreObjectId, LoginScope parent, ProjectCenterInfo coreInfo, ProjectDirectoryInfo projectDirectoryInfo) : base(service, coreObjectId, parent, coreInfo)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            
            if (projectDirectoryInfo == null)
            {
                throw new ArgumentNullException("projectDirectoryInfo");
            }

            _ownDirectoryInfo = projectDirectoryInfo;
            if (((ProjectCenterInfo)CoreInfo).Type == ProjectType.Root)
            {
                _projectDirectoryInfos = new InfoListContainer<ProjectDirectoryInfo>(this, GetProjectDirectoryInfos);
            }
        }

        public Project GetProject(ProjectInfo projectInfo)
        {
            return (Project)GetChildCoreObject(projectInfo);
        }

        /// <summary>
        /// Does not build the center itself: the LoginScope parent creates it from this center's
        /// info and the directory's Path.
        /// </summary>
        public ProjectCenter GetProjectCenter(ProjectDirectoryInfo projectDirectoryInfo)
        {
            return (ProjectCenter)Parent.CreateNewChildWithPath((ProjectCenterInfo)CoreInfo, projectDirectoryInfo.Path);
        }

        /// <summary>
        /// Runs the create call through AsyncServiceCall.WrapAsync, then refreshes Infos and
        /// returns the info whose guid the service reported.
        /// </summary>
        public ProjectInfo CreateLkProject(string projectName)
        {
            var response = new AsyncServiceCall().WrapAsync(() => _apiService.CreateProject(new NewProjectRequest
            {
                CoreObjectId = CoreObjectId,
                ProjectName = projectName
            }));


            if (!response.Success)
            {
                throw new Exception(string.Format("Creating project failed: {0}", response.ErrorMessage));
            }

            RefreshInfos();

            return GetProjectFromLkGuid(response.LkGuid);
        }

        [Obsolete("Please use GetBasicOperations and ExecuteBasicOperation instead.")]
        public void DeleteLkProject(ProjectInfo projectInfo)
        {
            var response = _apiService.DeleteProject(new DeleteRequest
            {
                CoreObjectId = CoreObjectId,
                LkGuid = projectInfo.LkProjectGuid
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Deleting project failed: {0}", response.ErrorMessage));
            }
            RefreshInfos();
        }

        [Obsolete("Please use GetBasicOperations and ExecuteBasicOperation instead.")]
        public ProjectInfo MoveLkProjectFrom(ProjectInfo projectInfo, string newProjectName)
        {
            var response = _apiService.MoveProject(new MoveProjectRequest
            {
                CoreObjectId = CoreObjectId,
                ProjectGuid = projectInfo.LkProjectGuid,
                ProjectName = newProjectName,
                TargetDirectory = OwnDirectoryInfo.Path
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Moving project failed: {0}", response.ErrorMessage));
            }

            RefreshInfos();
            return GetProjectFromLkGuid(projectInfo.LkProjectGuid);
        }

        [Obsolete("Please use GetBasicOperations and ExecuteBasicOperation instead.")]
        public ProjectInfo CopyProjectFrom(ProjectInfo projectInfo, string newProjectName)
        {
            // A null, empty or whitespace-only name falls back to the source name, so " " copies
            // project "A" as "A".
            var projectName = !string.IsNullOrWhiteSpace(newProjectName) ? newProjectName : projectInfo.Name;

            var response = _apiService.CopyProject(new CopyProjectRequest
            {
                CoreObjectId = CoreObjectId,
                ProjectGuid = projectInfo.LkProjectGuid,
                ProjectName = projectName
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Copying project failed: {0}", response.ErrorMessage));
            }

            RefreshInfos();

            // A copy is a new project, so its info is found by the guid the service returned, not
            // by the source guid.
            return GetProjectFromLkGuid(response.LkGuid);
        }

        public Elevation GetElevationFromLkId(Guid lkElevGuid)
        {
            throw new NotSupportedException();
        }

        public ElevationInstance GetElevationInstanceFromLkId(Guid lkElevInstanceGuid)
        {
            throw new NotSupportedException();
        }

        public ProjectDirectoryInfo CreateDirectory(string directoryName)
        {
            // Whitespace-only names are rejected too, with ArgumentNullException.
            if (string.IsNullOrWhiteSpace(directoryName))
            {
                throw new ArgumentNullException("directoryName");
            }

            var response = _apiService.CreateDirectory(new CreateDirectoryRequest
            {
                CoreObjectId = CoreObjectId,
                DirectoryName = directoryName,
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Creating directory failed: {0}", response.ErrorMessage));
            }

            // The directory list is refreshed before the path lookup so that the new directory can
            // be found.
            RefreshProjectDirectoryInfos();

            return GetProjectDirectoryInfo(response.DirectoryPath);
        }

        /// <summary>
        /// object.Equals compares the strings by value and also matches when both are null. It
        /// throws InvalidOperationException when no directory has the path.
        /// </summary>
        private ProjectDirectoryInfo GetProjectDirectoryInfo(string path)
        {
            foreach (var projectDirectoryInfo in ProjectDirectoryInfos)
            {
                if (object.Equals(projectDirectoryInfo.Path, path))
                {
                    return projectDirectoryInfo;
                }
            }

            throw new InvalidOperationException(string.Format("A directory with the path '{0}' not found.", path));
        }


        /// <summary>
        /// A non-root center has no container, so each get returns a fresh empty list and anything
        /// added to it is not kept.
        /// </summary>
        public IList<ProjectDirectoryInfo> ProjectDirectoryInfos
        {
            get
            {
                if (_projectDirectoryInfos == null)
                {
                    return new List<ProjectDirectoryInfo>();
                }

                return _projectDirectoryInfos.Infos;
            }
        }

        public ProjectDirectoryInfo OwnDirectoryInfo
        {
            get { return _ownDirectoryInfo; }
        }


        /// <summary>
        /// Copy and Move are active only for a project not yet in this center, Delete only for one
        /// that is, and Link is never active. For example, a project from another directory gets
        /// Copy and Move active and Delete inactive with "Not child of this directory".
        /// </summary>
        protected override List<BasicOperationItem> GetBasicOperationItems(ProjectInfo sourceInfo)
        {
            var basicOperations = base.GetBasicOperationItems(sourceInfo);

            var inParent =
                Infos.Any(projectInfo => projectInfo.LkProjectGuid == sourceInfo.LkProjectGuid);


            var notActivePartReason = inParent ? "Is child of this directory" : string.Empty;
            basicOperations.Add(new BasicOperationItem(BasicOperationMode.Copy, "Copy",
                "Copies the projectInfo", !inParent, notActivePartReason));
            basicOperations.Add(new BasicOperationItem(BasicOperationMode.Move, "Move",
                "Moves the projectInfo", !inParent, notActivePartReason));

            notActivePartReason = !inParent ? "Not child of this directory" : string.Empty;
            basicOperations.Add(new BasicOperationItem(BasicOperationMode.Delete, "Delete",
                "Deletes the projectInfo", inParent, notActivePartReason));

            notActivePartReason = "Not supported";
            basicOperations.Add(new BasicOperationItem(BasicOperationMode.Link, "Link",
                "Links the projectInfo", false, notActivePartReason));

            


            return basicOperations;
        }

        public override ProjectInfo ExecuteBasicOperation(ProjectInfo sourceInfo, BasicOperationItem basicOperation, IDictionary<string, object> parameters)
        {
            CheckExecutingParameters(sourceInfo, basicOperation, parameters);

            // Copy and Move take the new name from the "name" entry of parameters; for Copy a null
            // or blank name keeps the source name.
            if (basicOperation.Mode == BasicOperationMode.Move || basicOperation.Mode == BasicOperationMode.Copy)
            {
                var projectName = GetParameter<string>("name", parameters);

                switch (basicOperation.Mode)
                {
                    case BasicOperationMode.Move:
                        return MoveLkProjectFrom(sourceInfo, projectName);

                    case BasicOperationMode.Copy:
                        return CopyProjectFrom(sourceInfo, projectName);
                }
            }

            // Delete returns null because no info remains; any other mode goes to the base
            // implementation.
            if (basicOperation.Mode == BasicOperationMode.Delete)
            {
                DeleteLkProject(sourceInfo);
                return null;
            }

            return base.ExecuteBasicOperation(sourceInfo, basicOperation, parameters);
        }
    }
}
