using System;
using System.ServiceModel;

using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    public class ApiServiceFactory
    {
        private const string LOCAL_PORT = "5777";

        private static readonly object FactoryLock = new object();
        private static ChannelFactory<IApiService> _factory;

        /// <summary>
        /// The first call builds and opens the ChannelFactory, which all calls share; each call
        /// returns a new channel to the fixed local endpoint.
        /// </summary>
        public IApiService GetService()
        {
            lock (FactoryLock)
            {
                if (_factory == null)
                {
                    // SendTimeout of TimeSpan.MaxValue means a call does not time out on the client side.
                    BasicHttpBinding binding = new BasicHttpBinding()
                    {
                        SendTimeout = TimeSpan.MaxValue
                    };

                    _factory =
                        new ChannelFactory<IApiService>(binding, new EndpointAddress(string.Format("http://localhost:{0}/api/apiservice", LOCAL_PORT)));

                    _factory.Open();
                }

                return _factory.CreateChannel();
            }
        }
    }
}
