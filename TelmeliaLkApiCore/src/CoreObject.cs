using System;
using System.Collections.Generic;
using System.Linq;

using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.MC.Responses;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Represents an Api abstract core object
    /// </summary>
    /// <typeparam name="TChildInfo"></typeparam>
    /// <remarks>
    /// This class is an abstract class which represents all remote-objects, that can create child-objects and list corresponding infos.
    /// They provide basic stuff for all objects, like getting, refreshing and validating infos. Also the basic operations are available.
    /// </remarks>
    public abstract class CoreObject<TChildInfo> : CoreObjectBase where TChildInfo : class, ICoreInfo
    {
        private readonly InfoListContainer<TChildInfo> _infoListContainer;

        protected CoreObject(IApiService apiService, Guid coreObjectId)
            : base(apiService, coreObjectId)
        {
            // Only the delegate is passed here; the derived GetInfoResponse runs whenever the
            // container requests infos.
            _infoListContainer = new InfoListContainer<TChildInfo>(this, GetInfoResponse);
        }

        protected CoreObject(IApiService apiService, Guid coreObjectId, CoreObjectBase parent)
            : base(apiService, coreObjectId, parent)
        {
            _infoListContainer = new InfoListContainer<TChildInfo>(this, GetInfoResponse);
        }

        protected CoreObject(IApiService apiService, Guid coreObjectId, CoreObjectBase parent, ICoreInfo coreInfo)
            : base(apiService, coreObjectId, parent, coreInfo)
        {
            _infoListContainer = new InfoListContainer<TChildInfo>(this, GetInfoResponse);
        }

        /// <summary>
        /// Required by inner code
        /// </summary>
        protected internal abstract CoreInfoResponse GetInfoResponse();

        /// <summary>
        /// Required by inner code, creates the child object
        /// </summary>
        /// <param name="coreInfo"></param>
        /// <returns></returns>
        protected internal abstract CoreObjectBase CreateNewChild(ICoreInfo coreInfo);

        public IList<TChildInfo> Infos => _infoListContainer.Infos;

        /// <summary>
        /// Refreshes the list of infos associated with this catalog
        /// </summary>
        public void RefreshInfos()
        {
            _infoListContainer.RefreshInfos();
        }

        /// <summary>
        /// Required by inner code for returning updated child-objects
        /// </summary>
        /// <param name="coreInfo"></param>
        /// <returns></returns>
        protected internal CoreObjectBase GetChildCoreObject(ICoreInfo coreInfo)
        {
            // Accepts only infos that are in the current Infos list, otherwise ArgumentException.
            // Each call creates a new child object, since nothing is cached here.
            if (!Infos.Contains(coreInfo))
            {
                throw new ArgumentException("Object not in list");
            }

            return CreateNewChild(coreInfo);
        }

        /// <summary>
        /// Required by inner code for returning new child-objects
        /// </summary>
        /// <param name="coreInfo"></param>
        /// <returns></returns>
        protected internal CoreObjectBase GetNewChildCoreObject(ICoreInfo coreInfo)
        {
            // Skips the membership check, for infos that are not yet part of the list.
            return CreateNewChild(coreInfo);
        }

        #region Basic Operations

        /// <summary>Returns the list of allowed operations for the currently selected object</summary>
        /// <param name="sourceInfo">The currently selected object</param>
        /// <returns>List of allowed basic operations</returns>
        /// <remarks>It is possible to get the entire list of basic operations without any parameters. This will return all
        /// basic operations available for the type (create, delete, ...), but will list them generally with IsAllowed = false.
        /// If all parameters are passed, then the actual value for IsAllowed is returned. This is also required if the user
        /// shall drag and drop the content, because then the value is set after a drag/drop operation to be allowed or not.</remarks>
        public BasicOperations GetBasicOperations(TChildInfo sourceInfo)
        {
            // Null sourceInfo always throws here. A type that does not override
            // GetBasicOperationItems gets an empty collection.
            if (sourceInfo == null) throw new ArgumentNullException(nameof(sourceInfo), "Cannot get list of allowed basic operations, provided sourceInfo is null.");

            return new BasicOperations(GetBasicOperationItems(sourceInfo));
        }

        /// <summary>Overridden in any class where GetParameter gets called</summary>
        /// <param name="sourceInfo">TChildInfo</param>
        /// <returns>List of basic operation items without checks by policy</returns>
        protected virtual List<BasicOperationItem> GetBasicOperationItems(TChildInfo sourceInfo)
        {
            // Returns a fresh mutable list so overrides can call base and append their own items.
            return new List<BasicOperationItem>();
        }

        /// <summary>Overridden in any class where GetParameter gets called</summary>
        /// <param name="sourceInfo">TChildInfo</param>
        /// <param name="basicOperation">BasicOperationItem</param>
        /// <param name="parameters">Key-Value-Pairs</param>
        /// <returns>Created, updated or ocjects list which became obsolete and would require refresh</returns>
        public virtual TChildInfo ExecuteBasicOperation(TChildInfo sourceInfo,
            BasicOperationItem basicOperation,
            IDictionary<string, object> parameters)
        {
            // Fallback for every mode an override does not handle.
            throw new NotSupportedException(
                $"There is no execution defined for {basicOperation.Name} on type {GetType()}.");
        }

        /// <summary>Verifies if minimum set of parameters is provided</summary>
        /// <param name="sourceInfo">TChildInfo</param>
        /// <param name="basicOperation">BasicOperationItem</param>
        /// <param name="parameters">Key-Value-Pairs</param>
        protected void CheckExecutingParameters(TChildInfo sourceInfo,
            BasicOperationItem basicOperation,
            IDictionary<string, object> parameters)
        {
            // Checks run in this order: operation null, IsAllowed, sourceInfo null, parameters
            // null. For example, a disallowed operation with a null sourceInfo gets
            // InvalidOperationException rather than ArgumentNullException. Individual keys are not
            // checked here; use GetParameter for each one.
            if (basicOperation == null)
            {
                throw new ArgumentNullException("basicOperation", "Cannot execute basic operation, provided operation is null.");
            }

            if (!basicOperation.IsAllowed)
            {
                throw new InvalidOperationException($"Cannot execute basic operation, the operation {basicOperation.Name} is not allowed.");
            }

            if (sourceInfo == null)
            {
                throw new ArgumentNullException("sourceInfo", "Cannot execute basic operation, provided sourceInfo is null.");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters", "Cannot execute basic operation, provided parameter dictionary is null");
            }
        }

        /// <summary>Verifies if param is specified and if it has right type</summary>
        /// <typeparam name="TValue">Expected type</typeparam>
        /// <param name="key">Key to check</param>
        /// <param name="parameters">Array with key-value-pairs</param>
        /// <returns>Typed value</returns>
        protected TValue GetParameter<TValue>(string key, IDictionary<string, object> parameters)
        {
            object value;
            // A missing key throws ArgumentOutOfRangeException, reported under the name "key".
            if (!parameters.TryGetValue(key, out value))
            {
                throw new ArgumentOutOfRangeException("key", key, "Unable to find the required parameter.");
            }

            // "is" is false for a stored null, so null is rejected even for reference or nullable
            // TValue. No conversion is applied: a boxed int 5 requested as long throws
            // ArgumentException.
            if (value is TValue)
            {
                return (TValue) value;
            }

            throw new ArgumentException(
                $"Expected parameter {key} to be of type {typeof (TValue)}, provided value is of type {value?.GetType()}");
        }

        #endregion Basic Operations
    }

    /// <summary>
    /// Adds a typed Parent for objects whose constructors require a parent of type TParent.
    /// </summary>
    public abstract class CoreObject<TChildInfo, TParent> : CoreObject<TChildInfo>, ICoreObjectChild <TParent>
        where TChildInfo : class, ICoreInfo where TParent : CoreObjectBase
    {
        protected CoreObject(IApiService apiService, Guid coreObjectId, TParent parent)
            : base(apiService, coreObjectId, parent)
        {
        }

        protected CoreObject(IApiService apiService, Guid coreObjectId, TParent parent, ICoreInfo coreInfo)
            : base(apiService, coreObjectId, parent, coreInfo)
        {
        }

        /// <summary>
        /// The cast holds because both constructors here take a TParent.
        /// </summary>
        public TParent Parent => (TParent) ParentCore;

        CoreObjectBase ICoreObjectChild.Parent => Parent;
    }
}
