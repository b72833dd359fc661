using System;
using System.ServiceModel;

using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    public class ApiServiceFactory
    {
        private const string LOCAL_PORT = "5777";

        /// <summary>
        /// Every call builds and opens a new ChannelFactory and returns a channel to the fixed
        /// local endpoint.
        /// </summary>
        public IApiService GetService()
        {
            // SendTimeout of TimeSpan.MaxValue means a call does not time out on the client side.
            BasicHttpBinding binding = new BasicHttpBinding()
            {
                SendTimeout = TimeSpan.MaxValue
            };

            var factory =
                new ChannelFactory<IApiService>(binding, new EndpointAddress(string.Format("http://localhost:{0}/api/apiservice", LOCAL_PORT)));

            factory.Open();

            return factory.CreateChannel();
        }
    }
}
