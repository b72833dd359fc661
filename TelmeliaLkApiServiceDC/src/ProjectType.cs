namespace Telmelia.Lk.Api.Service.DC
{
    /// <summary>
    /// Project types
    /// </summary>
    public enum ProjectType
    {
        /// <summary>
        /// Ordinary project
        /// </summary>
        Project = 0,

        /// <summary>
        /// Project of a fabrication unit
        /// </summary>
        FabricationUnit = 1,

        /// <summary>
        /// Reseller order
        /// </summary>
        ResellerOrder = 2,

        /// <summary>
        /// Root of the project directories
        /// </summary>
        Root = 3
    }
}
