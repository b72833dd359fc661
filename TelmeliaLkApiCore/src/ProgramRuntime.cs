/*
 * Core object below a LoginScope that registers, deregisters and lists client processes by process
 * id through the API service. Each method sends a request keyed by this object's CoreObjectId and
 * turns an unsuccessful response into an Exception carrying only the service's error message.
 * Nothing is cached, so GetConnectedClients returns the server's list as it stands at the time of
 * the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    public class ProgramRuntime : CoreObjectBase, ICoreObjectChild<LoginScope>
    {
        /// <summary>
        /// Accepts any CoreObjectBase as parent, while Parent casts it to LoginScope.
        /// </summary>
        public ProgramRuntime(IApiService apiService, Guid coreObjectId, CoreObjectBase parent)
            : base(apiService, coreObjectId, parent)
        {
        }

        /// <summary>
        /// Throws InvalidCastException when the object was built with a parent that is not a
        /// LoginScope.
        /// </summary>
        public LoginScope Parent => (LoginScope) ParentCore;

        /// <summary>
        /// Deregisters a client-process, disabling limitations of registered processes
        /// </summary>
        /// <param name="processId">Process-id</param>
        public void DeregisterClient(uint processId)
        {
            DeregisterClientResponse response = _apiService.DeregisterClient(new DeregisterClientRequest
            {
                CoreObjectId = CoreObjectId,
                ProcessId = processId
            });

            if (!response.Success)
            {
                throw new Exception(response.ErrorMessage);
            }
        }

        /// <summary>
        /// Gets a list of all currently connected clients
        /// </summary>
        /// <returns>List of currently connected clients</returns>
        public IList<ConnectedClient> GetConnectedClients()
        {
            GetConnectedClientsResponse response =
                _apiService.GetConnectedClients(new GetConnectedClientsRequest {CoreObjectId = CoreObjectId});

            if (!response.Success)
            {
                throw new Exception(response.ErrorMessage);
            }

            // Wraps each reported record in a ConnectedClient and returns a new list, so changing
            // it does not touch the server's data.
            return response.Infos.Select(x => new ConnectedClient(x)).ToList();
        }

        /// <summary>
        /// Registers a client-process with the provided process-id
        /// </summary>
        /// <param name="processId"></param>
        public void RegisterClient(uint processId)
        {
            RegisterClientResponse response = _apiService.RegisterClient(new RegisterClientRequest
            {
                CoreObjectId = CoreObjectId,
                ProcessId = processId
            });

            if (!response.Success)
            {
                throw new Exception(response.ErrorMessage);
            }
        }

        CoreObjectBase ICoreObjectChild.Parent => Parent;
    }
}
