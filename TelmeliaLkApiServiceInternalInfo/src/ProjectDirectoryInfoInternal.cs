/*
 * Holds a project directory's name and path alongside the inherited CoreInfoId.
 */
namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ProjectDirectoryInfoInternal : CoreInfoInternal
  {
    public string Name { get; set; }

    public string Path { get; set; }
  }
}
