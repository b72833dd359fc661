/*
 * Names a project center and gives its project type, on top of CoreInfoId.
 */
using System;
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ProjectCenterInfoInternal : CoreInfoInternal
  {
    public string Name { get; set; }

    public ProjectType Type { get; set; }
  }
}
