using System;
using System.Collections.Generic;

using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Maps each live core object id to a weak reference, so the registry does not keep objects
    /// alive. It is a plain Dictionary with no locking, so concurrent construction or disposal
    /// needs outside synchronization.
    /// </summary>
    internal static class CoreObjectRegistry
    {
        internal static Dictionary<Guid, WeakReference<CoreObjectBase>> CoreObjects =
            new Dictionary<Guid, WeakReference<CoreObjectBase>>();
    }

    /// <summary>
    /// Represents an Api abstract core object
    /// </summary>
    /// <remarks>
    /// This class ist the most basic class which represents all remote-objects.
    /// They provide basic stuff for all objects, like getting children, documents and validation,
    /// and it is also disposable if it is not refererenced by any children....
    /// </remarks>
    public abstract class CoreObjectBase : Disposable
    {
        protected IApiService _apiService;
        private WeakReference<DocumentContainer> _documentContainerReference;

        protected CoreObjectBase(IApiService apiService, Guid coreObjectId)
        {
            if (apiService == null)
            {
                throw new ArgumentNullException("apiService");
            }

            // Guid.Empty is rejected before the object is registered.
            if (coreObjectId == Guid.Empty)
            {
                throw new ArgumentException("Empty guid not allowed as CoreObjectId", "coreObjectId");
            }

            _apiService = apiService;
            CoreObjectId = coreObjectId;

            // Dictionary.Add throws ArgumentException if the id is already registered. Entries
            // leave only through Dispose, so an entry whose target was collected without Dispose
            // still blocks its id.
            CoreObjectRegistry.CoreObjects.Add(CoreObjectId, new WeakReference<CoreObjectBase>(this));
        }

        protected CoreObjectBase(IApiService apiService, Guid coreObjectId, CoreObjectBase parent)
            : this(apiService, coreObjectId)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            ParentCore = parent;
        }

        protected CoreObjectBase(IApiService apiService, Guid coreObjectId, CoreObjectBase parent, ICoreInfo coreInfo)
            : this(apiService, coreObjectId, parent)
        {
            if (coreInfo == null)
            {
                throw new ArgumentNullException("coreInfo");
            }

            CoreInfo = coreInfo;
        }

        public Guid CoreObjectId { get; private set; }
        /// <summary>
        /// Throws NullReferenceException on objects built without a parent.
        /// </summary>
        public Guid ParentCoreObjectId => ParentCore.CoreObjectId;
        internal CoreObjectBase ParentCore { get; private set; }

        public ICoreInfo CoreInfo { get; protected set; }

        /// <summary>
        /// Makes a remote round trip and returns true only when the server reports no children.
        /// </summary>
        public bool CanDispose()
        {
            return Children().Count == 0;
        }

        /// <summary>
        /// Gets the ids of the children of this object.
        /// </summary>
        /// <returns></returns>
        public IList<Guid> Children()
        {
            // Children are read from the CanDispose response. Any unsuccessful response throws
            // with the server message.
            CanDisposeResponse canDisposeResponse = _apiService.CanDispose(new CoreObjectRequest {CoreObjectId = CoreObjectId});
            if (!canDisposeResponse.Success)
            {
                throw new Exception(string.Format("Checking disposing possible failed: {0}", canDisposeResponse.ErrorMessage));
            }

            return canDisposeResponse.ChildrenGuids;
        }

        /// <summary>
        /// Gets the body document for this core object
        /// </summary>
        /// <remarks>
        /// This document will be valid till the core-object will be disposed. To work with a document after disposing
        /// no operations will be cancelled, please do this before you let the core object dispose.
        /// </remarks>
        public DocumentContainer Documents => GetDocumentContainerInternal();

        /// <summary>
        /// Disposes this object
        /// </summary>
        /// <param name="disposing">Set this value to true if managed objects should be also disposed, otherways false.</param>
        protected override void Dispose(bool disposing)
        {
            if (IsDisposed)
            {
                return;
            }

            // While the server reports children, disposing throws InvalidOperationException, and
            // the message is only ToString().
            if (!CanDispose())
            {
                throw new InvalidOperationException(ToString());
            }

            DisposeCoreObjectResponse disposeCoreObjectResponse = _apiService.DisposeCoreObject(new CoreObjectRequest { CoreObjectId = CoreObjectId });
            if (!disposeCoreObjectResponse.Success)
            {
                throw new Exception(string.Format("Disposing failed: {0}", disposeCoreObjectResponse.ErrorMessage));
            }
            // The entry leaves the registry once the server has disposed the remote object.
            CoreObjectRegistry.CoreObjects.Remove(CoreObjectId);
        }

        #region private

        private DocumentContainer GetDocumentContainerInternal()
        {
            DocumentContainer documentContainer;
            // Reuses the cached container only while it is alive and not disposed. Otherwise it
            // asks the server for a new container id.
            if (_documentContainerReference == null || !_documentContainerReference.TryGetTarget(out documentContainer) ||
                documentContainer.IsDisposed)
            {
                CoreObjectResponse coreObjectResponse = _apiService.GetDocumentContainer(new CoreObjectRequest {CoreObjectId = CoreObjectId});

                if (!coreObjectResponse.Success)
                {
                    throw new Exception(string.Format("Getting document container failed: {0}", coreObjectResponse.ErrorMessage));
                }

                documentContainer = new DocumentContainer(_apiService, coreObjectResponse.NewCoreObjectId, this);

                _documentContainerReference = new WeakReference<DocumentContainer>(documentContainer);
            }
            return documentContainer;
        }

        #endregion private
    }
}
