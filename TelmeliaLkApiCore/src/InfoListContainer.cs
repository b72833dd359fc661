using System;
using System.Collections.Generic;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Manages all info objects of a core object including lazy loading and refreshing.
    /// </summary>
    /// <typeparam name="T">Specific info object type to create</typeparam>
    public class InfoListContainer<T> where T : class, ICoreInfo
    {
        public delegate Service.MC.Responses.CoreInfoResponse GetInfoResponseFunction();

        private readonly GetInfoResponseFunction _getInfoResponseFunction;
        private readonly CoreObjectBase _parentCoreObject;
        private IList<T> _infos;

        /// <summary>
        /// Creates an instance of <see cref="InfoListContainer{T}"/>.
        /// </summary>
        /// <param name="parentCoreObject">Parent core object</param>
        /// <param name="getInfoRequestFunction">Delegate that is called to retrieve the infos.</param>
        public InfoListContainer(CoreObjectBase parentCoreObject, GetInfoResponseFunction getInfoRequestFunction)
        {
            if (parentCoreObject == null)
            {
                throw new ArgumentNullException("parentCoreObject", "Cannot provide infos for null object.");
            }
            if (getInfoRequestFunction == null)
            {
                throw new ArgumentNullException("getInfoRequestFunction");
            }

            _getInfoResponseFunction = getInfoRequestFunction;
            _parentCoreObject = parentCoreObject;
        }

        /// <summary>
        /// Provides information objects.
        /// </summary>
        public IList<T> Infos
        {
            get
            {
                // The list is built only on first access or after RefreshInfos; every later read
                // returns the same cached list without calling the service.
                if (_infos == null)
                {
                    // The list is cached only once it is complete, so after a failure the next
                    // read asks the service again.
                    var infos = new List<T>();
                    var infoResponse = _getInfoResponseFunction();
                    if (!infoResponse.Success)
                    {
                        throw new Exception("Exception by API: " + infoResponse.ErrorMessage);
                    }

                    for (var i = 0; i < infoResponse.Count(); i++)
                    {
                        var infoInternal = infoResponse[i];
                        // T must have a public constructor taking the internal info and the parent
                        // core object, or this throws at run time.
                        var info = (T) Activator.CreateInstance(typeof(T), infoInternal, _parentCoreObject);
                        infos.Add(info);
                    }
                    _infos = infos;
                }

                return _infos;
            }
        }

        /// <summary>
        /// Refreshes the info list. The subsequent access to <see cref="Infos"/> provides information
        /// objects got from the server. Use this method to reflect changes
        /// that are performed by other interface users.
        /// </summary>
        public void RefreshInfos()
        {
            // Sets the info container property empty only and have it lazyloaded.
            _infos = null;
        }
    }
}
