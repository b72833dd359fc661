/*
 * Mutable holder for an elevation edit mode's id and its name.
 */
namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ElevationEditModeInternal
  {
    public int ElevationEditModeId { get; set; }

    public string ElevationEditModeName { get; set; }
  }
}
