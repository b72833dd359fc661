using System;

namespace Telmelia.Lk.Api.Service.DC
{
    /// <summary>
    /// Thrown by the client library when the API service refuses a call.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(string message) : base(message)
        {
        }
    }
}
