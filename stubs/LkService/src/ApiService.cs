// Stand-in for the LK program's API service: answers every IApiService call from what the requests
// gave it and keeps all state in memory. No drawing engine, GAEB writer, database or sign-in service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;

using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;
using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Stubs.LkService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ApiService : IApiService
    {
        private readonly ProjectCenterInfoInternal[] _centers =
        {
            new ProjectCenterInfoInternal { CoreInfoId = Guid.NewGuid(), Name = "Projects", Type = ProjectType.Root },
            new ProjectCenterInfoInternal { CoreInfoId = Guid.NewGuid(), Name = "Fabrication units", Type = ProjectType.FabricationUnit }
        };

        private readonly (int Id, string Name, double Width, double Height)[] _elementTypes =
        {
            (1, "Window", 1000, 1200),
            (2, "Door", 1000, 2100),
            (3, "Facade", 3000, 3000)
        };

        private readonly Dictionary<Guid, CoreObjectNode> _nodes = new Dictionary<Guid, CoreObjectNode>();
        private readonly Dictionary<ProjectType, List<string>> _directories = new Dictionary<ProjectType, List<string>>();
        private readonly List<ProjectItem> _projects = new List<ProjectItem>();
        private readonly List<ConnectedClientInternal> _clients = new List<ConnectedClientInternal>();
        private readonly Dictionary<string, int> _userIds = new Dictionary<string, int>();
        private ulong _lastTicks;

        #region Core objects

        public CoreObjectResponse Login(LoginRequestBase request)
        {
            return Answer(() =>
            {
                if (string.IsNullOrEmpty(request.User))
                {
                    throw new RefusedException("The user name must not be empty.");
                }

                if (!_userIds.ContainsKey(request.User))
                {
                    _userIds[request.User] = _userIds.Count + 1;
                }

                return Open<CoreObjectResponse>(Guid.Empty, new LoginItem { User = request.User, UserId = _userIds[request.User] });
            });
        }

        public CanDisposeResponse CanDispose(CoreObjectRequest request)
        {
            return Answer(() =>
            {
                Node(request.CoreObjectId);
                var children = _nodes.Where(n => n.Value.Parent == request.CoreObjectId).Select(n => n.Key).ToList();
                return new CanDisposeResponse { CalleeCoreObjectId = request.CoreObjectId, CanDispose = children.Count == 0, ChildrenGuids = children };
            });
        }

        public DisposeCoreObjectResponse DisposeCoreObject(CoreObjectRequest request)
        {
            return Answer(() =>
            {
                Node(request.CoreObjectId);
                _nodes.Remove(request.CoreObjectId);
                return new DisposeCoreObjectResponse { CalleeCoreObjectId = request.CoreObjectId };
            });
        }

        public GetProgramRuntimeResponse GetProgramRuntime(GetProgramRuntimeRequest request)
        {
            return Answer(() =>
            {
                Target<LoginItem>(request.CoreObjectId);
                return Open<GetProgramRuntimeResponse>(request.CoreObjectId, new RuntimeItem());
            });
        }

        #endregion

        #region Catalogues

        public ProgramInformationResponse GetProgramInformation(BaseMethodRequest request)
        {
            return Answer(() =>
            {
                Target<LoginItem>(request.CoreObjectId);
                return new ProgramInformationResponse
                {
                    CalleeCoreObjectId = request.CoreObjectId,
                    ProgramInfos = new ProgramInformationInternal { DistributionId = 1, DistributionName = "Stand-in", EditionId = 2, EditionName = "Standard" }
                };
            });
        }

        public LoginRunnableProgramInfoResponse GetLoginRunnables(BaseMethodRequest request)
        {
            return Answer(() =>
            {
                Target<LoginItem>(request.CoreObjectId);
                return new LoginRunnableProgramInfoResponse
                {
                    Callee = request.CoreObjectId,
                    Infos = new List<LoginRunnableProgramInternal>
                    {
                        new LoginRunnableProgramInternal { Name = "Project center", Typ = 1, Category = LoginProgramCategoryType.Program },
                        new LoginRunnableProgramInternal { Name = "Settings", Typ = 2, Category = LoginProgramCategoryType.Tool }
                    }
                };
            });
        }

        public ElementTypeResponse GetAvailableElementTypes(BaseMethodRequest request)
        {
            return Answer(() =>
            {
                Target<LoginItem>(request.CoreObjectId);
                return new ElementTypeResponse
                {
                    CalleeCoreObjectId = request.CoreObjectId,
                    Infos = _elementTypes.Select(t => new ElementTypeInternal { ElementTypeId = t.Id, ElementTypeName = t.Name }).ToList()
                };
            });
        }

        public EditElevationModesResponse GetAvailableElevationEditModes(BaseMethodRequest request)
        {
            return Answer(() =>
            {
                Target<ElevationItem>(request.CoreObjectId);
                return new EditElevationModesResponse
                {
                    CalleeCoreObjectId = request.CoreObjectId,
                    Infos = new List<ElevationEditModeInternal>
                    {
                        new ElevationEditModeInternal { ElevationEditModeId = 1, ElevationEditModeName = "Geometry" },
                        new ElevationEditModeInternal { ElevationEditModeId = 2, ElevationEditModeName = "Surfaces" }
                    }
                };
            });
        }

        public AvailableReportsResponse GetAvailableUserReports(BaseMethodRequest request)
        {
            return Answer(() =>
            {
                Target<ProjectItem>(request.CoreObjectId);
                return new AvailableReportsResponse
                {
                    CalleeCoreObjectId = request.CoreObjectId,
                    Infos = new List<ReportCategoryInternal>
                    {
                        new ReportCategoryInternal
                        {
                            Category = ReportCategoryType.Offer,
                            Name = "Offer",
                            ReportItems = new List<ReportItemInternal>
                            {
                                new ReportItemInternal { Id = 1, Name = "Offer", Rank = 1, Favorite = true },
                                new ReportItemInternal { Id = 2, Name = "Short offer", Rank = 2 }
                            }
                        },
                        new ReportCategoryInternal
                        {
                            Category = ReportCategoryType.Production,
                            Name = "Production",
                            ReportItems = new List<ReportItemInternal> { new ReportItemInternal { Id = 3, Name = "Cutting list", Rank = 1 } }
                        }
                    }
                };
            });
        }

        public GetTranslationResponse GetTranslation(GetTranslationRequest request)
        {
            return Answer(() =>
            {
                Target<LoginItem>(request.CoreObjectId);
                var text = request.Text ?? string.Empty;
                var parameters = request.Parameters ?? new string[0];
                for (var i = 0; i < parameters.Length; i++)
                {
                    text = text.Replace("{" + i + "}", parameters[i]);
                }

                return new GetTranslationResponse { TranslatedText = text };
            });
        }

        #endregion

        #region Clients

        public RegisterClientResponse RegisterClient(RegisterClientRequest request)
        {
            return Answer(() =>
            {
                Target<RuntimeItem>(request.CoreObjectId);
                if (_clients.Any(c => c.ProcessId == request.ProcessId))
                {
                    throw new RefusedException(string.Format("Process {0} is already registered.", request.ProcessId));
                }

                _clients.Add(new ConnectedClientInternal { ClientType = ConnectedClientType.Api, CompanyId = 1, ProcessId = request.ProcessId, UserId = Node(request.CoreObjectId).Login.UserId });
                return new RegisterClientResponse();
            });
        }

        public DeregisterClientResponse DeregisterClient(DeregisterClientRequest request)
        {
            return Answer(() =>
            {
                Target<RuntimeItem>(request.CoreObjectId);
                if (_clients.RemoveAll(c => c.ProcessId == request.ProcessId) == 0)
                {
                    throw new RefusedException(string.Format("Process {0} is not registered.", request.ProcessId));
                }

                return new DeregisterClientResponse();
            });
        }

        public GetConnectedClientsResponse GetConnectedClients(GetConnectedClientsRequest request)
        {
            return Answer(() =>
            {
                Target<RuntimeItem>(request.CoreObjectId);
                return new GetConnectedClientsResponse { Infos = _clients.ToList() };
            });
        }

        #endregion

        #region Project centers and directories

        public ProjectCenterInfoResponse GetProjectCenterInfos(GetProjectCenterInfosRequest request)
        {
            return Answer(() =>
            {
                Target<LoginItem>(request.CoreInfoId);
                return new ProjectCenterInfoResponse { Callee = request.CoreInfoId, Infos = _centers.ToList() };
            });
        }

        public LoginScopCoreObjectResponse GetProjectCenter(LoginScopeCoreObjectRequest request)
        {
            return Answer(() =>
            {
                Target<LoginItem>(request.CoreObjectId);
                var path = request.ProjectCenterPath ?? string.Empty;
                if (!Directories(request.ProjectType).Contains(path))
                {
                    throw new RefusedException(string.Format("Unknown directory '{0}'.", path));
                }

                var response = Open<LoginScopCoreObjectResponse>(request.CoreObjectId, new CenterItem { Type = request.ProjectType, Path = path });
                response.ProjectDirectoryInfo = DirectoryInfo(request.ProjectType, path);
                return response;
            });
        }

        public ProjectDirectoryInfoResponse GetProjectDirectoryInfo(GetProjectDirectoryInfoRequest request)
        {
            return Answer(() =>
            {
                var center = Target<CenterItem>(request.CoreInfoId);
                return new ProjectDirectoryInfoResponse
                {
                    Callee = request.CoreInfoId,
                    Infos = Directories(center.Type).Where(d => d.Length > 0 && ParentPath(d) == center.Path)
                        .Select(d => DirectoryInfo(center.Type, d)).ToList()
                };
            });
        }

        public CreateDirectoryResponse CreateDirectory(CreateDirectoryRequest request)
        {
            return Answer(() =>
            {
                var center = Target<CenterItem>(request.CoreObjectId);
                if (string.IsNullOrEmpty(request.DirectoryName))
                {
                    throw new RefusedException("The directory name must not be empty.");
                }

                var path = center.Path.Length == 0 ? request.DirectoryName : center.Path + "/" + request.DirectoryName;
                if (Directories(center.Type).Contains(path))
                {
                    throw new RefusedException(string.Format("The directory '{0}' already exists.", path));
                }

                Directories(center.Type).Add(path);
                return new CreateDirectoryResponse { DirectoryPath = path };
            });
        }

        #endregion

        #region Projects

        public ProjectInfoResponse GetProjectInfos(GetProjectInfosRequest request)
        {
            return Answer(() =>
            {
                var center = Target<CenterItem>(request.CoreInfoId);
                return new ProjectInfoResponse
                {
                    Callee = request.CoreInfoId,
                    Infos = _projects.Where(p => p.Type == center.Type && p.Info.Path == center.Path).Select(p => p.Info).ToList()
                };
            });
        }

        public ProjectInfoResponse GetRecentProjectInfos(GetRecentProjectsRequest request)
        {
            return Answer(() =>
            {
                var login = Target<LoginItem>(request.CoreInfoId);
                return new ProjectInfoResponse { Callee = request.CoreInfoId, Infos = login.Recent.Where(_projects.Contains).Select(p => p.Info).ToList() };
            });
        }

        public CoreObjectResponse GetProject(ProjectCenterCoreObjectRequest request)
        {
            return Answer(() =>
            {
                Target<CenterItem>(request.CoreObjectId);
                var project = Project(request.LkProjectGuid);
                Touch(request.CoreObjectId, project, false);
                return Open<CoreObjectResponse>(request.CoreObjectId, project);
            });
        }

        public CreateProjectResponse CreateProject(NewProjectRequest request)
        {
            return Answer(() =>
            {
                var center = Target<CenterItem>(request.CoreObjectId);
                if (string.IsNullOrEmpty(request.ProjectName))
                {
                    throw new RefusedException("The project name must not be empty.");
                }

                var project = NewProject(center, request.ProjectName);
                Touch(request.CoreObjectId, project, false);
                return new CreateProjectResponse { LkGuid = project.Info.ProjectGuid, OperationStatus = OperationStatus.Success };
            });
        }

        public BaseResponse DeleteProject(DeleteRequest request)
        {
            return Answer(() =>
            {
                Target<CenterItem>(request.CoreObjectId);
                _projects.Remove(Project(request.LkGuid));
                return new BaseResponse();
            });
        }

        public CopyProjectResponse CopyProject(CopyProjectRequest request)
        {
            return Answer(() =>
            {
                var center = Target<CenterItem>(request.CoreObjectId);
                var source = Project(request.ProjectGuid);
                if (string.IsNullOrEmpty(request.ProjectName))
                {
                    throw new RefusedException("The project name must not be empty.");
                }

                var name = request.ProjectName;
                for (var i = 1; _projects.Any(p => p.Type == center.Type && p.Info.Path == center.Path && p.Info.Name == name); i++)
                {
                    name = string.Format("{0} ({1})", request.ProjectName, i);
                }

                var copy = NewProject(center, name);
                copy.Info.PersonInCharge = source.Info.PersonInCharge;
                copy.Info.JobNumber = source.Info.JobNumber;
                copy.Info.OfferNumber = source.Info.OfferNumber;
                foreach (var elevation in source.Elevations)
                {
                    var info = (ElevationInfoInternal) typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(elevation.Info, null);
                    info.CoreInfoId = info.ElevationGuid = Guid.NewGuid();
                    info.VersionGuid = Guid.NewGuid();
                    var elevationCopy = new ElevationItem { Info = info };
                    SetInstances(elevationCopy);
                    copy.Elevations.Add(elevationCopy);
                }

                Touch(request.CoreObjectId, copy, false);
                return new CopyProjectResponse { LkGuid = copy.Info.ProjectGuid };
            });
        }

        public MoveProjectResponse MoveProject(MoveProjectRequest request)
        {
            return Answer(() =>
            {
                var center = Target<CenterItem>(request.CoreObjectId);
                var project = Project(request.ProjectGuid);
                var target = request.TargetDirectory ?? string.Empty;
                if (!Directories(center.Type).Contains(target))
                {
                    throw new RefusedException(string.Format("Unknown directory '{0}'.", target));
                }

                project.Type = center.Type;
                project.Info.Path = target;
                if (!string.IsNullOrEmpty(request.ProjectName))
                {
                    project.Info.Name = request.ProjectName;
                }

                Touch(request.CoreObjectId, project, true);
                return new MoveProjectResponse();
            });
        }

        public SetParameterResponse SetProjectParameter(SetParameterRequest request)
        {
            return Answer(() =>
            {
                var project = Target<ProjectItem>(request.CoreObjectId);
                var value = request.Value as string;
                if (value == null)
                {
                    throw new RefusedException(string.Format("The value of {0} must be a text.", request.Key));
                }

                switch (request.Key)
                {
                    case "Name":
                        project.Info.Name = value;
                        break;
                    case "PersonInCharge":
                        project.Info.PersonInCharge = value;
                        break;
                    case "JobNumber":
                        project.Info.JobNumber = value;
                        break;
                    case "OfferNumber":
                        project.Info.OfferNumber = value;
                        break;
                    default:
                        throw new RefusedException(string.Format("Unknown project parameter '{0}'.", request.Key));
                }

                Touch(request.CoreObjectId, project, true);
                return new SetParameterResponse();
            });
        }

        #endregion

        #region Elevations

        public ElevationInfoResponse GetElevationInfos(GetElevationInfosRequest request)
        {
            return Answer(() => new ElevationInfoResponse
            {
                Callee = request.CoreInfoId,
                Infos = Target<ProjectItem>(request.CoreInfoId).Elevations.Select(e => e.Info).ToList()
            });
        }

        public CoreObjectResponse GetElevation(ProjectCoreObjectRequest request)
        {
            return Answer(() =>
            {
                var elevation = Target<ProjectItem>(request.CoreObjectId).Elevations.FirstOrDefault(e => e.Info.ElevationGuid == request.LkElevationGuid);
                return Open<CoreObjectResponse>(request.CoreObjectId, Current(elevation, request.LkElevationGuid, request.LkElevationVersionGuid));
            });
        }

        public CreateElevationResponse CreateElevation(NewElevationRequest request)
        {
            return Answer(() =>
            {
                var project = Target<ProjectItem>(request.CoreObjectId);
                if (!_elementTypes.Any(t => t.Id == request.ElementTypeId))
                {
                    return new CreateElevationResponse { OperationStatus = OperationStatus.Failed };
                }

                var type = _elementTypes.First(t => t.Id == request.ElementTypeId);
                var now = Now();
                var elevation = new ElevationItem
                {
                    Info = new ElevationInfoInternal
                    {
                        CoreInfoId = Guid.NewGuid(),
                        VersionGuid = Guid.NewGuid(),
                        Number = request.ElevationName,
                        UserDescription = request.ShortDescription,
                        SystemDescription = type.Name,
                        Amount = request.Amount,
                        CreatedByUser = Node(request.CoreObjectId).Login.User,
                        CreatedDate = now,
                        LastChangeDate = now,
                        Width = type.Width,
                        Height = type.Height,
                        SurfaceBaseElement = new SurfaceData { SurfaceName = "White", SurfaceInsideRgb = 0xFFFFFF, SurfaceOutsideRgb = 0xFFFFFF },
                        SurfaceFrameElement = new SurfaceData { SurfaceName = "Anthracite", SurfaceInsideRgb = 0xFFFFFF, SurfaceOutsideRgb = 0x383E42 },
                        Phase = string.Empty,
                        StatusId = ElevationStatus.New,
                        StatusName = ElevationStatus.New.ToString()
                    }
                };
                elevation.Info.ElevationGuid = elevation.Info.CoreInfoId;
                SetInstances(elevation);
                project.Elevations.Add(elevation);
                Touch(request.CoreObjectId, project, true);
                return new CreateElevationResponse { LkGuid = elevation.Info.ElevationGuid, OperationStatus = OperationStatus.Success };
            });
        }

        public BaseResponse DeleteElevation(DeleteRequest request)
        {
            return Answer(() =>
            {
                var project = Target<ProjectItem>(request.CoreObjectId);
                if (project.Elevations.RemoveAll(e => e.Info.ElevationGuid == request.LkGuid) == 0)
                {
                    throw new RefusedException(string.Format("Unknown elevation {0}.", request.LkGuid));
                }

                Touch(request.CoreObjectId, project, true);
                return new BaseResponse();
            });
        }

        public GetNextPositionNumberResponse GetNextPositionNumber(GetNextPositionNumberRequest request)
        {
            return Answer(() =>
            {
                var numbers = Target<ProjectItem>(request.CoreObjectId).Elevations
                    .Where(e => (e.Info.Phase ?? string.Empty) == (request.Phase ?? string.Empty)).Select(e => e.Info.Number).ToList();
                var next = 1;
                while (numbers.Contains(next.ToString(CultureInfo.InvariantCulture)))
                {
                    next++;
                }

                return new GetNextPositionNumberResponse { CalleeCoreObjectId = request.CoreObjectId, PositionNumber = next.ToString(CultureInfo.InvariantCulture) };
            });
        }

        public SetParameterResponse SetElevationParameter(SetParameterRequest request)
        {
            return Answer(() =>
            {
                var elevation = Target<ElevationItem>(request.CoreObjectId);
                var info = elevation.Info;
                switch (request.Key)
                {
                    case "Number":
                        info.Number = Value<string>(request);
                        break;
                    case "UserDescription":
                        info.UserDescription = Value<string>(request);
                        break;
                    case "Amount":
                        info.Amount = Value<double>(request);
                        SetInstances(elevation);
                        break;
                    case "Height":
                        info.Height = Value<double>(request);
                        break;
                    case "Width":
                        info.Width = Value<double>(request);
                        break;
                    case "Phase":
                        info.Phase = Value<string>(request);
                        break;
                    case "StatusId":
                        info.StatusId = Value<ElevationStatus>(request);
                        info.StatusName = info.StatusId.ToString();
                        break;
                    default:
                        throw new RefusedException(string.Format("Unknown elevation parameter '{0}'.", request.Key));
                }

                info.VersionGuid = Guid.NewGuid();
                info.LastChangeDate = Now();
                Touch(request.CoreObjectId, (ProjectItem) _nodes[Node(request.CoreObjectId).Parent].Target, true);
                return new SetParameterResponse();
            });
        }

        public ElevationInstanceInfoResponse GetElevationInstanceInfos(GetElevationInstanceInfosRequest request)
        {
            return Answer(() => new ElevationInstanceInfoResponse
            {
                Callee = request.CoreInfoId,
                Infos = Target<ElevationItem>(request.CoreInfoId).Instances.ToList()
            });
        }

        public CoreObjectResponse GetElevationInstance(ElevationCoreObjectRequest request)
        {
            return Answer(() =>
            {
                var instance = Target<ElevationItem>(request.CoreObjectId).Instances.FirstOrDefault(i => i.ElevationInstanceGuid == request.ElevationInstanceGuid);
                if (instance == null)
                {
                    throw new RefusedException(string.Format("Unknown elevation instance {0}.", request.ElevationInstanceGuid));
                }

                return Open<CoreObjectResponse>(request.CoreObjectId, new InstanceItem { Info = instance });
            });
        }

        #endregion

        #region Elevation output

        public ElevationThumbnailResponse ElevationThumbnail(GraphicSettingsRequest request)
        {
            return Answer(() => Text<ElevationThumbnailResponse>(request, Picture("Thumbnail", request)));
        }

        public GetElevationDrawingResponse GetElevationDrawing(GetElevationDrawingRequest request)
        {
            return Answer(() => Text<GetElevationDrawingResponse>(request, Picture("Drawing", request)));
        }

        public ElevationGdzResponse ElevationGdz(GdzSettingsRequest request)
        {
            return Answer(() =>
            {
                var info = Output(request).Info;
                var gdz = new XElement("Gdz",
                    new XElement("PositionNumber", info.Number),
                    new XElement("UserDescription", info.UserDescription),
                    new XElement("SystemDescription", info.SystemDescription),
                    new XElement("Amount", info.Amount));
                return Text<ElevationGdzResponse>(request, gdz.ToString());
            });
        }

        public GetElevationPartsListResponse GetElevationPartsList(GetElevationPartsListRequest request)
        {
            return Answer(() =>
            {
                var info = Output(request).Info;
                var frame = 2 * info.Width + 2 * info.Height;
                var glass = info.Width * info.Height;
                var list = new StringBuilder();
                list.AppendLine(string.Format(CultureInfo.InvariantCulture, "Parts list of elevation {0}", info.Number));
                list.AppendLine("Part;Size;Count;Total");
                list.AppendLine(string.Format(CultureInfo.InvariantCulture, "Frame;{0};{1};{2}", frame, info.Amount, frame * info.Amount));
                list.AppendLine(string.Format(CultureInfo.InvariantCulture, "Glass;{0};{1};{2}", glass, info.Amount, glass * info.Amount));
                return Text<GetElevationPartsListResponse>(request, list.ToString());
            });
        }

        #endregion

        #region Documents

        public CoreObjectResponse GetDocumentContainer(CoreObjectRequest request)
        {
            return Answer(() => Open<CoreObjectResponse>(request.CoreObjectId, new ContainerItem { Owner = Node(request.CoreObjectId).Target }));
        }

        public DocumentInfoResponse GetDocumentInfos(GetDocumentInfosRequest request)
        {
            return Answer(() => new DocumentInfoResponse
            {
                Callee = request.CoreInfoId,
                Infos = Target<ContainerItem>(request.CoreInfoId).Owner.Documents.Select(d => d.Info).ToList()
            });
        }

        public CoreObjectResponse GetDocument(DocumentCoreObjectRequest request)
        {
            return Answer(() => Open<CoreObjectResponse>(request.CoreObjectId, Document(request.CoreObjectId, request.LkDocumentGuid)));
        }

        public DocumentContentResponse GetDocumentContent(DocumentContentRequest request)
        {
            return Answer(() =>
            {
                var document = Target<StoredDocument>(request.CoreObjectId);
                if (document.Info.DocumentGuid != request.LkDocumentGuid)
                {
                    throw new RefusedException(string.Format("Unknown document {0}.", request.LkDocumentGuid));
                }

                return new DocumentContentResponse { CalleeCoreObjectId = request.CoreObjectId, StreamData = new MemoryStream(document.Content) };
            });
        }

        public CreateDocumentResponse CreateDocument(CreateDocumentRequest request)
        {
            return Answer(() =>
            {
                var container = Target<ContainerItem>(request.CoreObjectId);
                if (string.IsNullOrEmpty(request.DocumentName))
                {
                    throw new RefusedException("The document name must not be empty.");
                }

                var content = new MemoryStream();
                request.DocumentContent?.CopyTo(content);
                var guid = Guid.NewGuid();
                container.Owner.Documents.Add(new StoredDocument
                {
                    Info = new DocumentInfoInternal { CoreInfoId = guid, DocumentGuid = guid, FileName = request.DocumentName, Suffix = request.DocumentSuffix, Type = request.DocumentType },
                    Content = content.ToArray()
                });
                return new CreateDocumentResponse { DocumentGuid = guid };
            });
        }

        public DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest request)
        {
            return Answer(() =>
            {
                Target<ContainerItem>(request.CoreObjectId).Owner.Documents.Remove(Document(request.CoreObjectId, request.DocumentGuid));
                return new DeleteDocumentResponse();
            });
        }

        #endregion

        #region helper

        /// <summary>Runs the call; a refusal answers Success = false with its message.</summary>
        private static T Answer<T>(Func<T> call) where T : BaseResponse, new()
        {
            try
            {
                var response = call();
                response.Success = true;
                return response;
            }
            catch (RefusedException ex)
            {
                return new T { ErrorMessage = ex.Message };
            }
        }

        private CoreObjectNode Node(Guid coreObjectId)
        {
            CoreObjectNode node;
            if (!_nodes.TryGetValue(coreObjectId, out node))
            {
                throw new RefusedException(string.Format("Unknown core object {0}.", coreObjectId));
            }

            return node;
        }

        private T Target<T>(Guid coreObjectId) where T : Item
        {
            var target = Node(coreObjectId).Target as T;
            if (target == null)
            {
                throw new RefusedException(string.Format("Core object {0} is no {1}.", coreObjectId, typeof(T).Name));
            }

            return target;
        }

        /// <summary>Registers a new core object standing for target, opened on the core object parent.</summary>
        private T Open<T>(Guid parent, Item target) where T : CoreObjectResponse, new()
        {
            var id = Guid.NewGuid();
            _nodes[id] = new CoreObjectNode { Parent = parent, Target = target, Login = parent == Guid.Empty ? (LoginItem) target : _nodes[parent].Login };
            return new T { NewCoreObjectId = id, CalleeCoreObjectId = parent };
        }

        /// <summary>UTC ticks that move on with every call.</summary>
        private ulong Now()
        {
            _lastTicks = Math.Max(_lastTicks + 1, (ulong) DateTime.UtcNow.Ticks);
            return _lastTicks;
        }

        private List<string> Directories(ProjectType type)
        {
            if (!_directories.ContainsKey(type))
            {
                _directories[type] = new List<string> { string.Empty };
            }

            return _directories[type];
        }

        private static string ParentPath(string path)
        {
            var slash = path.LastIndexOf('/');
            return slash < 0 ? string.Empty : path.Substring(0, slash);
        }

        private ProjectDirectoryInfoInternal DirectoryInfo(ProjectType type, string path)
        {
            var name = path.Length == 0 ? (_centers.FirstOrDefault(c => c.Type == type) ?? _centers[0]).Name : path.Substring(path.LastIndexOf('/') + 1);
            return new ProjectDirectoryInfoInternal { CoreInfoId = Guid.NewGuid(), Name = name, Path = path };
        }

        private ProjectItem Project(Guid projectGuid)
        {
            var project = _projects.FirstOrDefault(p => p.Info.ProjectGuid == projectGuid);
            if (project == null)
            {
                throw new RefusedException(string.Format("Unknown project {0}.", projectGuid));
            }

            return project;
        }

        private ProjectItem NewProject(CenterItem center, string name)
        {
            var guid = Guid.NewGuid();
            var now = Now();
            var project = new ProjectItem
            {
                Type = center.Type,
                Info = new ProjectInfoInternal
                {
                    CoreInfoId = guid, ProjectGuid = guid, ProjectBlobGuid = Guid.NewGuid(), Name = name, Path = center.Path,
                    CreatedDate = now, LastChangeDate = now, FabricationUnitStatus = FabricationUnitStatus.None
                }
            };
            _projects.Add(project);
            return project;
        }

        /// <summary>Puts the project first in the login's recent projects; a change moves its LastChangeDate on.</summary>
        private void Touch(Guid coreObjectId, ProjectItem project, bool changed)
        {
            if (changed)
            {
                project.Info.LastChangeDate = Now();
            }

            var recent = Node(coreObjectId).Login.Recent;
            recent.Remove(project);
            recent.Insert(0, project);
        }

        /// <summary>Gives the elevation Amount instances that are not deleted: adds new ones or marks the surplus deleted.</summary>
        private static void SetInstances(ElevationItem elevation)
        {
            var wanted = (int) elevation.Info.Amount;
            var live = elevation.Instances.Where(i => !i.Deleted).ToList();
            for (var i = live.Count; i < wanted; i++)
            {
                var guid = Guid.NewGuid();
                elevation.Instances.Add(new ElevationInstanceInfoInternal { CoreInfoId = guid, ElevationInstanceGuid = guid });
            }

            foreach (var instance in live.Skip(wanted))
            {
                instance.Deleted = true;
            }
        }

        private static T Value<T>(SetParameterRequest request)
        {
            if (!(request.Value is T))
            {
                throw new RefusedException(string.Format("The value of {0} must be of type {1}.", request.Key, typeof(T).Name));
            }

            return (T) request.Value;
        }

        private static ElevationItem Current(ElevationItem elevation, Guid elevationGuid, Guid versionGuid)
        {
            if (elevation == null || elevation.Info.ElevationGuid != elevationGuid)
            {
                throw new RefusedException(string.Format("Unknown elevation {0}.", elevationGuid));
            }

            if (elevation.Info.VersionGuid != versionGuid)
            {
                throw new RefusedException(string.Format("Version {0} of elevation {1} is no longer current.", versionGuid, elevationGuid));
            }

            return elevation;
        }

        private ElevationItem Output(ElevationRequest request)
        {
            return Current(Target<ElevationItem>(request.CoreObjectId), request.ElevationGuid, request.ElevationVersionGuid);
        }

        private string Picture(string kind, GraphicSettingsRequest request)
        {
            var info = Output(request).Info;
            var parameters = string.Join(", ", (request.Parameters ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value));
            return string.Format(CultureInfo.InvariantCulture, "{0} of elevation {1}: {2} x {3}, format {4}, view {5}, parameters {6}",
                kind, info.Number, info.Width, info.Height, request.Format, request.View, parameters);
        }

        private static T Text<T>(BaseMethodRequest request, string text) where T : StreamResponse, new()
        {
            return new T { CalleeCoreObjectId = request.CoreObjectId, StreamData = new MemoryStream(Encoding.UTF8.GetBytes(text)) };
        }

        private StoredDocument Document(Guid containerId, Guid documentGuid)
        {
            var document = Target<ContainerItem>(containerId).Owner.Documents.FirstOrDefault(d => d.Info.DocumentGuid == documentGuid);
            if (document == null)
            {
                throw new RefusedException(string.Format("Unknown document {0}.", documentGuid));
            }

            return document;
        }

        #endregion
    }
}
