/*
 * Identifies one elevation instance by Guid, with a Deleted flag, on top of CoreInfoId.
 */
using System;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ElevationInstanceInfoInternal : CoreInfoInternal
  {
    public Guid ElevationInstanceGuid { get; set; }

    public bool Deleted { get; set; }
  }
}
