namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Options for generating GAEB-documents of an elevation.
    /// </summary>
    public class GdzSettings
    {

    }
}
