/*
 * Declares a WCF service contract in which every method is a request-reply operation: each takes
 * one request message and returns one response message. Operation names default to the method
 * names, so renaming a method changes the operation a client has to call, and client and service
 * must share the same contract. Six operations return CoreObjectResponse: Login,
 * GetDocumentContainer, GetDocument, GetProject, GetElevation and GetElevationInstance. The
 * contract itself puts no order on any of its calls.
 */
using System.ServiceModel;

using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;

namespace Telmelia.Lk.Api.Service.SC
{
    /// <summary>
    /// The LK program's API service: one operation for each call the client library makes.
    /// </summary>
    [ServiceContract]
    public interface IApiService
    {
        [OperationContract]
        CoreObjectResponse Login(LoginRequestBase request);

        /// <summary>
        /// CanDispose and DisposeCoreObject take the same CoreObjectRequest. Nothing in the
        /// contract makes a caller ask CanDispose before calling DisposeCoreObject.
        /// </summary>
        [OperationContract]
        CanDisposeResponse CanDispose(CoreObjectRequest request);

        [OperationContract]
        DisposeCoreObjectResponse DisposeCoreObject(CoreObjectRequest request);

        [OperationContract]
        CoreObjectResponse GetDocumentContainer(CoreObjectRequest request);

        [OperationContract]
        DocumentInfoResponse GetDocumentInfos(GetDocumentInfosRequest request);

        [OperationContract]
        CoreObjectResponse GetDocument(DocumentCoreObjectRequest request);

        [OperationContract]
        DocumentContentResponse GetDocumentContent(DocumentContentRequest request);

        [OperationContract]
        CreateDocumentResponse CreateDocument(CreateDocumentRequest request);

        [OperationContract]
        DeleteDocumentResponse DeleteDocument(DeleteDocumentRequest request);

        /// <summary>
        /// Five operations take the bare BaseMethodRequest and carry no arguments beyond what that
        /// type holds: GetProgramInformation, GetLoginRunnables, GetAvailableElementTypes,
        /// GetAvailableUserReports and GetAvailableElevationEditModes.
        /// </summary>
        [OperationContract]
        ProgramInformationResponse GetProgramInformation(BaseMethodRequest request);

        [OperationContract]
        GetProgramRuntimeResponse GetProgramRuntime(GetProgramRuntimeRequest request);

        [OperationContract]
        LoginRunnableProgramInfoResponse GetLoginRunnables(BaseMethodRequest request);

        [OperationContract]
        ElementTypeResponse GetAvailableElementTypes(BaseMethodRequest request);

        [OperationContract]
        ProjectCenterInfoResponse GetProjectCenterInfos(GetProjectCenterInfosRequest request);

        /// <summary>
        /// Unlike the other operations that hand back a core object, this one returns
        /// LoginScopCoreObjectResponse, spelled as it stands.
        /// </summary>
        [OperationContract]
        LoginScopCoreObjectResponse GetProjectCenter(LoginScopeCoreObjectRequest request);

        [OperationContract]
        GetTranslationResponse GetTranslation(GetTranslationRequest request);

        /// <summary>
        /// GetRecentProjectInfos and GetProjectInfos return the same ProjectInfoResponse type, but
        /// each takes its own request type.
        /// </summary>
        [OperationContract]
        ProjectInfoResponse GetRecentProjectInfos(GetRecentProjectsRequest request);

        [OperationContract]
        RegisterClientResponse RegisterClient(RegisterClientRequest request);

        [OperationContract]
        DeregisterClientResponse DeregisterClient(DeregisterClientRequest request);

        [OperationContract]
        GetConnectedClientsResponse GetConnectedClients(GetConnectedClientsRequest request);

        [OperationContract]
        ProjectInfoResponse GetProjectInfos(GetProjectInfosRequest request);

        [OperationContract]
        ProjectDirectoryInfoResponse GetProjectDirectoryInfo(GetProjectDirectoryInfoRequest request);

        [OperationContract]
        CoreObjectResponse GetProject(ProjectCenterCoreObjectRequest request);

        [OperationContract]
        CreateProjectResponse CreateProject(NewProjectRequest request);

        /// <summary>
        /// DeleteProject and DeleteElevation share DeleteRequest, and both answer with a plain
        /// BaseResponse rather than an operation-specific response.
        /// </summary>
        [OperationContract]
        BaseResponse DeleteProject(DeleteRequest request);

        [OperationContract]
        MoveProjectResponse MoveProject(MoveProjectRequest request);

        [OperationContract]
        CopyProjectResponse CopyProject(CopyProjectRequest request);

        [OperationContract]
        CreateDirectoryResponse CreateDirectory(CreateDirectoryRequest request);

        [OperationContract]
        ElevationInfoResponse GetElevationInfos(GetElevationInfosRequest request);

        [OperationContract]
        CoreObjectResponse GetElevation(ProjectCoreObjectRequest request);

        [OperationContract]
        CreateElevationResponse CreateElevation(NewElevationRequest request);

        [OperationContract]
        BaseResponse DeleteElevation(DeleteRequest request);

        [OperationContract]
        AvailableReportsResponse GetAvailableUserReports(BaseMethodRequest request);

        [OperationContract]
        GetNextPositionNumberResponse GetNextPositionNumber(GetNextPositionNumberRequest request);

        /// <summary>
        /// SetProjectParameter and SetElevationParameter use the same request and response types.
        /// Only the operation called tells whether a project or an elevation is meant.
        /// </summary>
        [OperationContract]
        SetParameterResponse SetProjectParameter(SetParameterRequest request);

        [OperationContract]
        ElevationInstanceInfoResponse GetElevationInstanceInfos(GetElevationInstanceInfosRequest request);

        [OperationContract]
        CoreObjectResponse GetElevationInstance(ElevationCoreObjectRequest request);

        /// <summary>
        /// ElevationThumbnail and ElevationGdz have no Get prefix, and their operation names are
        /// exactly these method names.
        /// </summary>
        [OperationContract]
        ElevationThumbnailResponse ElevationThumbnail(GraphicSettingsRequest request);

        [OperationContract]
        GetElevationDrawingResponse GetElevationDrawing(GetElevationDrawingRequest request);

        [OperationContract]
        ElevationGdzResponse ElevationGdz(GdzSettingsRequest request);

        [OperationContract]
        GetElevationPartsListResponse GetElevationPartsList(GetElevationPartsListRequest request);

        [OperationContract]
        EditElevationModesResponse GetAvailableElevationEditModes(BaseMethodRequest request);

        [OperationContract]
        SetParameterResponse SetElevationParameter(SetParameterRequest request);
    }
}
