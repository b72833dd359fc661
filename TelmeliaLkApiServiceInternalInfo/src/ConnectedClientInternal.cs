/*
 * Plain data holder for a connected client: its client type plus company, process and user
 * identifiers.
 */
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ConnectedClientInternal
  {
    public ConnectedClientType ClientType { get; set; }
    
    public int CompanyId { get; set; }

    public uint ProcessId { get; set; }

    public int UserId { get; set; }
  }
}
