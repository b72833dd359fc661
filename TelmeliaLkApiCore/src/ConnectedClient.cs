/*
 * Read-only wrapper that exposes a connected client's type, company id, process id and user id by
 * forwarding each property to the internal record it was built with;
 * ProgramRuntime.GetConnectedClients creates one per entry the service reports.
 */
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class ConnectedClient
    {
        private readonly ConnectedClientInternal _connectedClientInternal;

        /// <summary>
        /// Constructor required by internal stuff
        /// </summary>
        /// <param name="connectedClientInternal"></param>
        public ConnectedClient(ConnectedClientInternal connectedClientInternal)
        {
            _connectedClientInternal = connectedClientInternal;
        }

        public ConnectedClientType ClientType => _connectedClientInternal.ClientType;

        public int CompanyId => _connectedClientInternal.CompanyId;

        /// <summary>
        /// Gets the process id
        /// </summary>
        public uint ProcessId => _connectedClientInternal.ProcessId;

        public int UserId => _connectedClientInternal.UserId;
    }
}
