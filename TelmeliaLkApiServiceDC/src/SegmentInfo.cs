/*
 * Two classes without members, so their instances carry no data.
 */
namespace Telmelia.Lk.Api.Service.DC
{
    public class SegmentInfo
    {
    }

    public class ProjectAddress
    {
    }
}
