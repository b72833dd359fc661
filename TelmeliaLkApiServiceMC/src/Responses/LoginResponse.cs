using Telmelia.Lk.Api.Service.Internal.Infos;
using System;

namespace Telmelia.Lk.Api.Service.MC.Responses
{
    /// <summary>
    /// Reply of the login call
    /// </summary>
    public class LoginResponse : CoreInfoResponse
    {
        /// <summary>
        /// Constructor of the LoginResponse class
        /// </summary>
        public LoginResponse()
        { }

        /// <summary>
        /// The login scope created by the call
        /// </summary>
        public Guid LoginScope
        {
            // Guid is a value type, so when no scope is assigned this reads as Guid.Empty, never
            // null.
            get;
            set;
        }

        public override int Count() => 0;

        public override CoreInfoInternal this[int i] => throw new ArgumentOutOfRangeException(nameof(i));
    }
}
