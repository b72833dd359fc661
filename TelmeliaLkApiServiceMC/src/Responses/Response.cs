/*
 * Defines the response messages the service returns. Every response inherits Success and
 * ErrorMessage from BaseResponse. The info list responses derive from CoreInfoResponse, so a
 * caller can walk any of them through Count() and an indexer that yields CoreInfoInternal, and
 * Callee carries the queried id. Other branches add a new and a callee core object id, a created
 * item's guid and OperationStatus, typed info lists, or a Stream payload that may be a
 * MemoryStream.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

#pragma warning disable 1591

namespace Telmelia.Lk.Api.Service.MC.Responses
{
    /// <summary>
    /// Success and ErrorMessage are independent properties, and nothing here keeps them consistent.
    /// </summary>
    public class BaseResponse
    {
        public string ErrorMessage { get; set; }
        public bool Success { get; set; }
    }

    public class CreateElevationInstanceResponse : LkGuidResponse { }

    public class DeleteElevationInstanceResponse : BaseResponse { }

    public class ExportCncFilesResponse : BaseResponse { }

    public class GetElevationDrawingResponse : StreamResponse { }

    public class GetElevationPartsListResponse : StreamResponse { }

    /// <summary>
    /// Gives uniform access to the typed Infos lists, so generic code can loop i from 0 to Count()
    /// - 1 without knowing the subclass.
    /// </summary>
    public abstract class CoreInfoResponse : BaseResponse
    {
        public abstract int Count();
        public abstract CoreInfoInternal this[int i] { get; }

        /// <summary>
        /// The id of the core info whose items this response lists.
        /// </summary>
        public System.Guid Callee { get; set; }
    }

    public class LoginRunnableProgramInfoResponse : CoreInfoResponse
    {
        public IList<LoginRunnableProgramInternal> Infos { get; set; }

        /// <summary>
        /// Each subclass returns 0 when Infos is null, so a loop bounded by Count() does not run
        /// for an unset list.
        /// </summary>
        public override int Count()
        {
            return Infos?.Count ?? 0;
        }

        /// <summary>
        /// Does no null or range checks, so it throws when Infos is null or i is out of range. It
        /// compiles only because each element type converts implicitly to CoreInfoInternal.
        /// </summary>
        public override CoreInfoInternal this[int i] => Infos[i];
    }

    public class ProjectCenterInfoResponse : CoreInfoResponse
    {
        public IList<ProjectCenterInfoInternal> Infos { get; set; }

        public override int Count()
        {
            return Infos?.Count ?? 0;
        }

        public override CoreInfoInternal this[int i] => Infos[i];
    }

    public class ProjectInfoResponse : CoreInfoResponse
    {
        public IList<ProjectInfoInternal> Infos { get; set; }

        public override int Count()
        {
            return Infos?.Count ?? 0;
        }

        public override CoreInfoInternal this[int i] => Infos[i];
    }

    public class ProjectDirectoryInfoResponse : CoreInfoResponse
    {
        public IList<ProjectDirectoryInfoInternal> Infos { get; set; }

        public override int Count()
        {
            return Infos?.Count ?? 0;
        }

        public override CoreInfoInternal this[int i] => Infos[i];
    }

    public class ElevationInfoResponse : CoreInfoResponse
    {
        public IList<ElevationInfoInternal> Infos { get; set; }

        public override int Count()
        {
            return Infos?.Count ?? 0;
        }

        public override CoreInfoInternal this[int i] => Infos[i];
    }

    public class ElevationInstanceInfoResponse : CoreInfoResponse
    {
        public IList<ElevationInstanceInfoInternal> Infos { get; set; }

        public override int Count()
        {
            return Infos?.Count ?? 0;
        }

        public override CoreInfoInternal this[int i] => Infos[i];
    }

    public class DocumentInfoResponse : CoreInfoResponse
    {
        public IList<DocumentInfoInternal> Infos { get; set; }

        public override int Count()
        {
            return Infos?.Count ?? 0;
        }

        public override CoreInfoInternal this[int i] => Infos[i];
    }

    public class ProjectRunnableProgramInfoResponse : CoreInfoResponse
    {
        public IList<ProjectRunnableProgramInternal> Infos { get; set; }
        public override int Count()
        {
            return Infos?.Count ?? 0;
        }

        public override CoreInfoInternal this[int i] => Infos[i];
    }

    /// <summary>
    /// NewCoreObjectId returns the id of a created core object, and CalleeCoreObjectId the id of
    /// the object that handled the request.
    /// </summary>
    public class CoreObjectResponse : BaseResponse
    {
        public System.Guid NewCoreObjectId { get; set; }
        public System.Guid CalleeCoreObjectId { get; set; }
    }

    /// <summary>
    /// Adds the project directory info to the new and callee core object ids.
    /// </summary>
    public class LoginScopCoreObjectResponse : CoreObjectResponse
    {
        public ProjectDirectoryInfoInternal ProjectDirectoryInfo { get; set; }
    }

    public class GetProgramRuntimeResponse : CoreObjectResponse { }

    public class BaseMethodResponse : BaseResponse
    {
        public System.Guid CalleeCoreObjectId { get; set; }
    }

    public class DisposeCoreObjectResponse : BaseMethodResponse { }

    /// <summary>
    /// CanDispose gives the answer; ChildrenGuids holds child ids and is null unless the service
    /// sets it.
    /// </summary>
    public class CanDisposeResponse : BaseMethodResponse
    {
        public bool CanDispose { get; set; }
        public List<System.Guid> ChildrenGuids { get; set; }
    }

    public class LkGuidResponse : BaseResponse
    {
        public System.Guid LkGuid { get; set; }
    }

    /// <summary>
    /// Pairs a status with the guid of the item an operation created or handled.
    /// </summary>
    public class OperationStatusResponse : LkGuidResponse
    {
        public OperationStatus OperationStatus { get; set; }
    }

    public class CreateProjectResponse : OperationStatusResponse { }

    public class ImportProjectResponse : OperationStatusResponse { }

    public class CopyProjectResponse : LkGuidResponse { }

    public class CreateElevationResponse : OperationStatusResponse { }

    public class ProgramInformationResponse : BaseMethodResponse
    {
        public ProgramInformationInternal ProgramInfos { get; set; }
    }

    public class ElementTypeResponse : BaseMethodResponse
    {
        public List<ElementTypeInternal> Infos { get; set; }
    }

    public class AvailableReportsResponse : BaseMethodResponse
    {
        public IList<ReportCategoryInternal> Infos { get; set; }
    }

    public class ReportResponse : OperationStatusResponse { }

    public class EditElevationModesResponse : BaseMethodResponse
    {
        public List<ElevationEditModeInternal> Infos { get; set; }
    }

    public class EditElevationResponse : OperationStatusResponse { }

    /// <summary>
    /// Lets data contract serialization carry a MemoryStream in StreamData; every StreamResponse
    /// subclass inherits this registration.
    /// </summary>
    [KnownType(typeof(System.IO.MemoryStream))]
    public class StreamResponse : BaseMethodResponse
    {
        public System.IO.Stream StreamData { get; set; }
    }

    public class ElevationThumbnailResponse : StreamResponse { }

    public class ElevationGdzResponse : StreamResponse { }

    public class GetNextPositionNumberResponse : BaseMethodResponse
    {
        public string PositionNumber { get; set; }
    }

    /// <summary>
    /// Carries only Success and ErrorMessage, as do RegisterClientResponse,
    /// DeregisterClientResponse, MoveProjectResponse and DeleteDocumentResponse.
    /// </summary>
    public class SetParameterResponse : BaseResponse { }

    public class RegisterClientResponse : BaseResponse { }

    public class DeregisterClientResponse : BaseResponse { }

    public class GetConnectedClientsResponse : BaseResponse
    {
        public IList<ConnectedClientInternal> Infos { get; set; }
    }

    public class MoveProjectResponse : BaseResponse { }

    public class GetTranslationResponse : BaseResponse
    {
        public string TranslatedText { get; set; }
    }

    public class DocumentContentResponse : StreamResponse { }

    public class CreateDirectoryResponse : BaseResponse
    {
        public string DirectoryPath { get; set; }
    }

    /// <summary>
    /// Returns the guid of the document that was created.
    /// </summary>
    public class CreateDocumentResponse : BaseResponse
    {
        public System.Guid DocumentGuid { get; set; }
    }

    public class DeleteDocumentResponse : BaseResponse { }
}
