/*
 * Wraps a logged-in session as a core object. Each method sends a request keyed on this scope's
 * CoreObjectId to the shared IApiService. When the response reports no Success, the method throws
 * a plain Exception; otherwise it wraps the returned data in core-side objects. The overrides
 * supply the info request for project center infos and the creation of a ProjectCenter child.
 * Children such as ProgramRuntime and ProjectCenter receive this scope as parent and reuse its
 * service instance.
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
    public class LoginScope : CoreObject<ProjectCenterInfo>
    {
        /// <summary>
        /// LoginScopeFactory calls this with the service it logged in through and the
        /// NewCoreObjectId from the login response, so every later request is made on that session.
        /// </summary>
        public LoginScope(IApiService service, Guid coreObjectId) : base(service, coreObjectId)
        {
        }

        /// <summary>
        /// returns a ProgramInformation coreobject
        /// </summary>
        /// <returns>ProgramInformation object</returns>
        public ProgramInformation GetProgramInformation()
        {
            var response =
                _apiService.GetProgramInformation(new BaseMethodRequest
                {
                    CoreObjectId = CoreObjectId
                });
            if (!response.Success)
            {
                throw new Exception(string.Format("Getting program information failed: {0}: {1}", CoreObjectId, response.ErrorMessage));
            }
            // The result is built only from the returned ProgramInfos and is not given the service
            // or this scope.
            return new ProgramInformation(response.ProgramInfos);
        }

        public ProgramRuntime GetProgramRuntime()
        {
            var response =
                _apiService.GetProgramRuntime(new GetProgramRuntimeRequest()
                {
                    CoreObjectId = CoreObjectId
                });
            if (!response.Success)
            {
                throw new Exception(string.Format("Getting program runtime failed: {0}: {1}", CoreObjectId, response.ErrorMessage));
            }
            // The runtime is a separate core object with its own server-issued id, parented to
            // this scope and sharing its service.
            return new ProgramRuntime(_apiService, response.NewCoreObjectId, this);
        }

        public IList<LoginRunnableProgram> GetRunnablePrograms()
        {
            // This is the only call in this class routed through AsyncServiceCall.WrapAsync; the
            // response it returns is checked like the others.
            var response =
                new AsyncServiceCall().WrapAsync(() =>
                    _apiService.GetLoginRunnables(new BaseMethodRequest
                    {
                        CoreObjectId = CoreObjectId
                    }));

            if (!response.Success)
            {
                throw new Exception(string.Format("Getting runnable programinfos failed: {0}", response.ErrorMessage));
            }

            var programInfos = new List<LoginRunnableProgram>();
            foreach (var info in response.Infos)
            {
                programInfos.Add(new LoginRunnableProgram(info));
            }

            return programInfos;
        }

        /// <summary>
        /// Get the fitting object for a project center info.
        /// </summary>
        /// <param name="projectCenterInfo">The project center info.</param>
        /// <returns>The fitting <see cref="ProjectCenter"/> instance.</returns>
        public ProjectCenter GetProjectCenter(ProjectCenterInfo projectCenterInfo)
        {
            // The cast assumes the child created for a project center info is a ProjectCenter,
            // which holds for GetProjectCenterObject's default.
            return (ProjectCenter) GetChildCoreObject(projectCenterInfo);
        }

        public IList<ElementType> GetAvailableElementTypes()
        {
            var response = _apiService.GetAvailableElementTypes(new BaseMethodRequest
            {
                CoreObjectId = CoreObjectId
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Getting available element types failed: {0}", CoreObjectId));
            }

            var types = new List<ElementType>();

            for (int i = 0; i < response.Infos.Count; i++)
            {
                types.Add(new ElementType(response.Infos[i]));
            }

            return types;
        }

        #region Overrides

        protected internal override Service.MC.Responses.CoreInfoResponse GetInfoResponse()
        {
            // Here the scope id goes into CoreInfoId, not CoreObjectId as in the other requests.
            return _apiService.GetProjectCenterInfos(new GetProjectCenterInfosRequest
            {
                CoreInfoId = CoreObjectId
            });
        }

        protected internal override CoreObjectBase CreateNewChild(ICoreInfo coreInfo)
        {
            // An empty path means the request carries only the scope id and the info's Type.
            return CreateNewChildWithPath(coreInfo, "");
        }

        #endregion

        /// <summary>
        /// Provides the fitting object-tree for the ProjectcenterInfo specified.
        /// </summary>
        /// <param name="coreInfo">The program center info.</param>
        /// <param name="path">
        /// The path of the requested project center. Example: "Firm1/Client2/ClientInternal/Project5634/Dataset4333"
        /// The ids must be used for such paths.
        /// </param>
        /// <returns>
        /// The requested project center.
        /// </returns>
        /// <exception cref="System.Exception">Throws exception if the ProjectCenter cannot be generated.</exception>
        protected internal CoreObjectBase CreateNewChildWithPath(ICoreInfo coreInfo, string path)
        {
            // A coreInfo that is not a ProjectCenterInfo fails here with an InvalidCastException
            // before any service call.
            var projectCenterInfo = (ProjectCenterInfo)coreInfo;
            var response = _apiService.GetProjectCenter(new LoginScopeCoreObjectRequest
            {
                CoreObjectId = CoreObjectId,
                ProjectCenterPath = path,
                ProjectType = projectCenterInfo.Type
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Creating project-center failed: {0}", response.ErrorMessage));
            }

            // The directory info from the response is parented to this scope and handed to the new
            // project center.
            var projectDirectoryInfo = new ProjectDirectoryInfo(response.ProjectDirectoryInfo, this);

            return GetProjectCenterObject(response.NewCoreObjectId, projectCenterInfo, projectDirectoryInfo);
        }

        /// <summary>
        /// Virtual so a derived scope can return another object for the same server-issued id; the
        /// default builds a ProjectCenter.
        /// </summary>
        protected virtual CoreObjectBase GetProjectCenterObject(Guid newCoreObjectId, ProjectCenterInfo projectCenterInfo,
                                                                ProjectDirectoryInfo projectDirectoryInfo)
        {
            return new ProjectCenter(_apiService, newCoreObjectId, this, projectCenterInfo, projectDirectoryInfo);
        }

        public string GetTranslation(string text, int firstIndex, int secondIndex, params string[] parameters)
        {
            // At most five parameters are accepted, checked before the service is contacted; a
            // null array passes the check and is sent as null. For example, six strings throw
            // ArgumentOutOfRangeException, five are sent.
            if (parameters != null && parameters.Length > 5)
            {
                throw new ArgumentOutOfRangeException("parameters");
            }

            var response = _apiService.GetTranslation(new GetTranslationRequest
            {
                CoreObjectId = CoreObjectId,
                Text = text,
                FirstIndex = firstIndex,
                SecondIndex = secondIndex,
                Parameters = parameters
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Getting translation failed: {0}", response.ErrorMessage));
            }

            return response.TranslatedText;
        }

        public IList<ProjectInfo> GetRecentProjectInfos()
        {
            var response = _apiService.GetRecentProjectInfos(new GetRecentProjectsRequest
            {
                CoreInfoId = CoreObjectId
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("GetRecentProjectInfos failed: {0}", response.ErrorMessage));
            }

            // Each internal info is converted at once into a new list; unlike the project center
            // infos, these ProjectInfo objects get no parent.
            return response.Infos.Select(projectInfoInternal => new ProjectInfo(projectInfoInternal)).ToList();
        }
    }
}
