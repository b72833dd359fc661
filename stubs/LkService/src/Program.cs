// Stand-in for the LK program's API service: hosts IApiService over a BasicHttpBinding at the
// address the client library calls, keeping all state in memory while it runs.
using System;
using System.ServiceModel;
using System.Threading;

using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Stubs.LkService
{
    public static class Program
    {
        public static void Main()
        {
            var address = new Uri("http://localhost:5777/api/apiservice");
            using (var host = new ServiceHost(new ApiService(), address))
            {
                host.AddServiceEndpoint(typeof(IApiService), new BasicHttpBinding(), "");
                host.Open();
                Console.WriteLine("LK API service stand-in listening on {0}", address);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
