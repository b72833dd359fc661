namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Marks infos whose objects can be reported on.
    /// </summary>
    public interface ICoreInfoReportable
    {
    }
}
