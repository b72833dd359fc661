/*
 * Base data class holding one Guid identifier, which several info classes inherit.
 */
using System;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class CoreInfoInternal
  {
    public Guid CoreInfoId { get; set; }
  }
}
