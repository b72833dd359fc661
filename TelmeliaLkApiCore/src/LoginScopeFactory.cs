using System;
using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Factory that creates <see cref="LoginScope"/> core objects.
    /// </summary>
    public class LoginScopeFactory
    {
        private readonly IApiService _apiService;

        /// <summary>
        /// With this constructor Login builds a new service from ApiServiceFactory on every call.
        /// </summary>
        public LoginScopeFactory()
        {
        }

        public LoginScopeFactory(IApiService apiService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// Logins the specified program mode.
        /// </summary>
        /// <param name="programMode">The program mode.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">Throws exception if the login fails.</exception>
        public LoginScope Login(string programMode, string user, string password)
        {
            // An injected service is reused for each login; otherwise a fresh one is created each
            // call and handed to the new scope.
            var service = _apiService ?? new ApiServiceFactory().GetService();
            
            var loginResponse = service.Login(new LoginRequestBase
                                             {
                                                 ProgramMode = programMode,
                                                 User = user,
                                                 Password = password
                                             });
            if (loginResponse.Success)
            {
                // The scope keeps the same service instance that performed the login, so all its
                // later calls use that connection.
                return new LoginScope(service, loginResponse.NewCoreObjectId);
            }
            throw new Exception("Creating LoginScope failed: " + loginResponse.ErrorMessage);
        }
    }
}
