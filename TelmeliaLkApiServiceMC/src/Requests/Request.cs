/*
 * Defines the request messages a client sends to the service, in three families that all inherit
 * the Verbose flag from BaseRequest. CoreObjectRequest subclasses name an existing core object and
 * carry login, project center, project, document or elevation data; their names match
 * CoreObjectResponse types, which return a new core object id. CoreInfoRequest subclasses name the
 * callee whose infos are listed, and their guarded constructor rejects an empty id.
 * BaseMethodRequest subclasses name the object an operation targets and carry its arguments. The
 * types only hold data, and the KnownType attributes list the concrete types that may fill members
 * declared as Stream or object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Telmelia.Lk.Api.Service.DC;

#pragma warning disable 1591

namespace Telmelia.Lk.Api.Service.MC.Requests
{
    /// <summary>
    /// Root of every request type in this file, so Verbose is present on all of them.
    /// </summary>
    public class BaseRequest
    {
        //-------------------------------------------------------------------------------------------
        //	Common
        public bool Verbose { get; set; }
    }

    /// <summary>
    /// Declares its own CoreObjectId, separate from the same-named property on BaseMethodRequest,
    /// so code that handles both families cannot read the id through a shared base type.
    /// </summary>
    public class CoreObjectRequest : BaseRequest
    {
        public System.Guid CoreObjectId { get; set; }
    }

    public class LoginScopeCoreObjectRequest : CoreObjectRequest
    {
        //-------------------------------------------------------------------------------------------
        //	Access parameters CoreInfo

        /// <summary>
        /// The project center to open
        /// </summary>
        public string ProjectCenterPath { get; set; }

        /// <summary>
        /// The project type to open
        /// </summary>
        public ProjectType ProjectType { get; set; }
    }

    /// <summary>
    /// Carries what a login needs; UiHandle is a long so that a native window handle fits on 64-bit
    /// processes.
    /// </summary>
    public class LoginRequestBase : CoreObjectRequest
    {
        //-------------------------------------------------------------------------------------------
        //	Access parameters CoreInfo

        /// <summary>
        /// The file location where to find the program to run.
        /// </summary>
        public string ProgramMode { get; set; }

        /// <summary>
        /// The user name to login
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// The password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The INF file location where to find the program to run.
        /// </summary>
        public string InstallationPath { get; set; }

        /// <summary>
        /// The handle of the LobbyUI main window. This is the TLobbyForm.Handle of the main window of the UI that needs to run LobbyReal as well..
        /// </summary>
        public long UiHandle { get; set; }
    }

    /// <summary>
    /// Adds the name, directory and project guid to the id of the core object that receives the
    /// request.
    /// </summary>
    public class ProjectCenterCoreObjectRequest : CoreObjectRequest
    {
        //-------------------------------------------------------------------------------------------
        //	Access parameters CoreInfo
        public string Name { get; set; }
        public string Directory { get; set; }
        public System.Guid LkProjectGuid { get; set; }
    }

    public class ProjectCoreObjectRequest : CoreObjectRequest
    {
        //-------------------------------------------------------------------------------------------
        //	Access parameters CoreInfo
        public System.Guid LkElevationGuid { get; set; }
        public System.Guid LkElevationVersionGuid { get; set; }
    }

    public class DocumentCoreObjectRequest : CoreObjectRequest
    {
        //-------------------------------------------------------------------------------------------
        //	Access parameters CoreInfo
        public System.Guid LkDocumentGuid { get; set; }
    }

    public class ElevationCoreObjectRequest : CoreObjectRequest
    {
        //-------------------------------------------------------------------------------------------
        //	Access parameters CoreInfo
        public System.Guid ElevationInstanceGuid { get; set; }
    }

    /// <summary>
    /// Declares no members, so the type alone separates this request from its CoreObjectRequest
    /// siblings.
    /// </summary>
    public class GetProgramRuntimeRequest : CoreObjectRequest { }

    /// <summary>
    /// Carries nothing but the inherited CoreObjectId of the target.
    /// </summary>
    public class CreateElevationInstanceRequest : BaseMethodRequest { }

    public class DeleteElevationInstanceRequest : BaseMethodRequest
    {
        //-------------------------------------------------------------------------------------------
        //	Access parameters CoreInfo

        /// <summary>
        /// The unique identifier of the Elevation Instance to be deleted
        /// </summary>
        public System.Guid ElevationInstanceGuid { get; set; }
    }

    public class ExportCncFilesRequest : BaseMethodRequest
    {
        /// <summary>
        /// No constructor initializes the list, so it is null unless the caller assigns it.
        /// </summary>
        public List<System.Guid> ElevationGuids { get; set; }
    }

    /// <summary>
    /// Gets the elevation and version guids, format, view and parameters through
    /// GraphicSettingsRequest and ElevationRequest.
    /// </summary>
    public class GetElevationDrawingRequest : GraphicSettingsRequest { }

    public class GetElevationPartsListRequest : ElevationRequest { }

    public class CoreInfoRequest : BaseRequest
    {
        /// <summary>
        /// Leaves CoreInfoId as Guid.Empty, so the empty-id check in the other constructor never
        /// covers instances built this way or values assigned later through the setter.
        /// </summary>
        public CoreInfoRequest() { /* parameterless constructor due WCF */ }
        public CoreInfoRequest(System.Guid callee)
        {
            // Validation runs before the id is stored, so new GetProjectInfosRequest(Guid.Empty)
            // throws ArgumentException through the chained base call.
            if (callee == System.Guid.Empty)
            {
                throw new ArgumentException("Guid must not be empty");
            }

            this.CoreInfoId = callee;
        }

        // Callee
        public System.Guid CoreInfoId { get; set; }
    }

    public class GetProjectCenterInfosRequest : CoreInfoRequest
    {
        public GetProjectCenterInfosRequest() { /* parameterless constructor due WCF */ }
        public GetProjectCenterInfosRequest(System.Guid callee) : base(callee) { }
    }

    public class GetProjectDirectoryInfoRequest : CoreInfoRequest
    {
        public GetProjectDirectoryInfoRequest() { /* parameterless constructor due WCF */ }
        public GetProjectDirectoryInfoRequest(System.Guid callee) : base(callee) { }
    }

    public class GetProjectInfosRequest : CoreInfoRequest
    {
        public GetProjectInfosRequest() { /* parameterless constructor due WCF */ }
        public GetProjectInfosRequest(System.Guid callee) : base(callee) { }
    }

    public class GetElevationInfosRequest : CoreInfoRequest
    {
        public GetElevationInfosRequest() { /* parameterless constructor due WCF */ }
        public GetElevationInfosRequest(System.Guid callee) : base(callee) { }
    }

    public class GetElevationInstanceInfosRequest : CoreInfoRequest
    {
        public GetElevationInstanceInfosRequest() { /* parameterless constructor due WCF */ }
        public GetElevationInstanceInfosRequest(System.Guid callee) : base(callee) { }
    }

    public class GetDocumentInfosRequest : CoreInfoRequest
    {
        public GetDocumentInfosRequest() { /* parameterless constructor due WCF */ }
        public GetDocumentInfosRequest(System.Guid callee) : base(callee) { }
    }

    public class GetProjectProgramInfosRequest : CoreInfoRequest
    {
        public GetProjectProgramInfosRequest() { /* parameterless constructor due WCF */ }
        public GetProjectProgramInfosRequest(System.Guid callee) : base(callee) { }
    }

    /// <summary>
    /// Declares no constructors, so unlike its siblings only the implicit parameterless one exists,
    /// and the callee must be assigned through CoreInfoId.
    /// </summary>
    public class GetRecentProjectsRequest : CoreInfoRequest { }

    /// <summary>
    /// Base of the operation requests; CoreObjectId names the core object that runs the operation.
    /// </summary>
    public class BaseMethodRequest : BaseRequest
    {
        public System.Guid CoreObjectId { get; set; }
    }

    public class RunLoginProgramRequest : BaseMethodRequest
    {
        public int ProgramType { get; set; }
    }

    public class NewProjectRequest : BaseMethodRequest
    {
        /// <summary>
        ///   <para>The name of the project to be created</para>
        /// </summary>
        public string ProjectName { get; set; }
    }

	/// <summary>
	/// Lets data contract serialization accept a MemoryStream in Content, which is declared as
	/// Stream; no other Stream subclass is listed.
	/// </summary>
	[KnownType(typeof(System.IO.MemoryStream))]
    public class ImportProjectRequest : BaseMethodRequest
    {
        public ProjectCenterImportType Type { get; set; }
        public System.IO.Stream Content { get; set; }
    }

    public class CopyProjectRequest : BaseMethodRequest
    {
        /// <summary>
        /// Identifies the project to copy; ProjectName below names the copy.
        /// </summary>
        public System.Guid ProjectGuid { get; set; }
        /// <summary>
        ///   <para>The name of the new project. 
        ///   If the project name is null or empty, the execution fails.
        ///   If a project with the given name already exists, an inceasing number in backets is concatenated to the name</para>
        /// </summary>
        public string ProjectName { get; set; }
    }

    public class DeleteRequest : BaseMethodRequest
    {
        public System.Guid LkGuid { get; set; }
    }

    public class RestoreRequest : BaseMethodRequest
    {
        /// <summary>
        /// Spelled LKGuid, while DeleteRequest uses LkGuid, so the two members differ in name as
        /// well as in type.
        /// </summary>
        public Guid LKGuid { get; set; }
    }

    /// <summary>
    /// ElementTypeId picks the element type, Amount is a double quantity and Alternative is a flag,
    /// all passed as given.
    /// </summary>
    public class NewElevationRequest : BaseMethodRequest
    {
        public int ElementTypeId { get; set; }
        public string ElevationName { get; set; }
        public string ShortDescription { get; set; }
        public double Amount { get; set; }
        public Boolean Alternative { get; set; }
    }

    public class ReportRequest : BaseMethodRequest
    {
        public List<System.Guid> ReportItemsLkGuid { get; set; }
        public int ReportType { get; set; }
        /// <summary>
        /// Free-form string pairs; no keys are defined or checked here.
        /// </summary>
        public Dictionary<string, string> Parameters { get; set; }
    }

	/// <summary>
	/// Registers ProgramMode so that a ProgramMode value can travel as an object value inside
	/// OptionalParameters.
	/// </summary>
	[KnownType(typeof(ProgramMode))]
    public class RunProgramRequest : BaseMethodRequest
    {
        public int ProgramType { get; set; }
        public Dictionary<string, object> OptionalParameters { get; set; }
    }

    /// <summary>
    /// Base for operations on one elevation, which is named by both its guid and a version guid.
    /// </summary>
    public class ElevationRequest : BaseMethodRequest
    {
        public System.Guid ElevationGuid { get; set; }
        public System.Guid ElevationVersionGuid { get; set; }
    }

    public class EditElevationRequest : ElevationRequest
    {
        public int EditModeId { get; set; }
    }

    public class ElevationInstanceRequest : ElevationRequest { }

    /// <summary>
    /// Adds the output format, a View and free-form parameters for requests that render an
    /// elevation.
    /// </summary>
    public class GraphicSettingsRequest : ElevationRequest
    {
        public string Format { get; set; }
        public View View { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
    }

    /// <summary>
    /// Like GraphicSettingsRequest but without a View.
    /// </summary>
    public class GdzSettingsRequest : ElevationRequest
    {
        public string Format { get; set; }
        public Dictionary<string, string> Parameters { get; set; }
    }

    public class GetNextPositionNumberRequest : BaseMethodRequest
    {
        public string Phase { get; set; }
    }

	/// <summary>
	/// Registers ElevationStatus so that an ElevationStatus can be sent in Value, which is declared
	/// as object.
	/// </summary>
	[KnownType(typeof(ElevationStatus))]
    public class SetParameterRequest : BaseMethodRequest
    {
        public string Key { get; set; }
        public System.Object Value { get; set; }
    }

    public class RegisterClientRequest : BaseMethodRequest
    {
        /// <summary>
        /// Unsigned process id of the client being registered; DeregisterClientRequest carries the
        /// same field.
        /// </summary>
        public uint ProcessId { get; set; }
    }

    public class DeregisterClientRequest : BaseMethodRequest
    {
        public uint ProcessId { get; set; }
    }

    public class GetConnectedClientsRequest : BaseMethodRequest { }

    /// <summary>
    /// ProjectGuid selects the project, while ProjectName and TargetDirectory are passed as given.
    /// </summary>
    public class MoveProjectRequest : BaseMethodRequest
    {
        public System.Guid ProjectGuid { get; set; }
        public string ProjectName { get; set; }
        public string TargetDirectory { get; set; }
    }

    public class GetTranslationRequest : BaseMethodRequest
    {
        public string Text { get; set; }
        public int FirstIndex { get; set; }
        public int SecondIndex { get; set; }
        public string[] Parameters { get; set; }
    }

    public class DocumentContentRequest : BaseMethodRequest
    {
        public System.Guid LkDocumentGuid { get; set; }
    }

    /// <summary>
    /// Names the source project and elevation; ElevationName is the name for the copy.
    /// </summary>
    public class CopyElevationRequest : BaseMethodRequest
    {
        public System.Guid SourceProjectGuid { get; set; }
        public System.Guid SourceElevationGuid { get; set; }
        public string ElevationName { get; set; }
    }

    public class CreateDirectoryRequest : BaseMethodRequest
    {
        public string DirectoryName { get; set; }
    }

	/// <summary>
	/// Same MemoryStream registration as ImportProjectRequest, here for DocumentContent.
	/// </summary>
	[KnownType(typeof(System.IO.MemoryStream))]
    public class CreateDocumentRequest : BaseMethodRequest
    {
        public string DocumentName { get; set; }
        public string DocumentSuffix { get; set; }
        /// <summary>
        /// DocumentSuffix and DocumentType are separate fields, and nothing here checks that they
        /// agree.
        /// </summary>
        public DocumentType DocumentType { get; set; }
        public System.IO.Stream DocumentContent { get; set; }
	}

    public class DeleteDocumentRequest : BaseMethodRequest
    {
        public System.Guid DocumentGuid { get; set; }
    }
}

#pragma warning restore 1591
