/*
 * Names a surface and stores its inside and outside colors as int RGB values.
 */
namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class SurfaceData
  {
    public string SurfaceName { get; set; }

    public int SurfaceInsideRgb { get; set; }

    public int SurfaceOutsideRgb { get; set; }
  }
}
