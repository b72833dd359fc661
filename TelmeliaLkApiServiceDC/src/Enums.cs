/*
 * Enumerations for program categories, documents, elevation status, views, reports, client types
 * and operation outcomes. ProgramCategoryType, ProjectCenterImportType and ProgramMode declare no
 * members.
 */
namespace Telmelia.Lk.Api.Service.DC
{
    public enum ProgramCategoryType
    {
    }

    public enum LoginProgramCategoryType
    {
        Program,
        Tool
    }

    public enum DocumentType
    {
        Pdf
    }

    public enum ElevationStatus
    {
        New,
        Released
    }

    public enum View
    {
        Outside,
        Inside
    }

    public enum ReportCategoryType
    {
        Offer,
        Production
    }

    public enum ConnectedClientType
    {
        Api
    }

    public enum ProjectCenterImportType
    {
    }

    public enum ProgramMode
    {
    }

    public enum FabricationUnitStatus
    {
        None
    }

    /// <summary>
    /// Success is 0, so an OperationStatus left at its default value reads as Success rather than
    /// Failed.
    /// </summary>
    public enum OperationStatus
    {
        Success,
        Failed
    }
}
