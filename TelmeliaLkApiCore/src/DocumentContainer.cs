/*
 * Lists and manages the documents attached to a core object. The CoreObject base keeps the
 * DocumentInfo list and loads it through GetInfoResponse. GetDocument turns a listed info into a
 * Document through CreateNewChild, which asks the service for a new core object id. CreateDocument
 * and DeleteDocument call the service and then refresh the list, so Infos shows the change;
 * CreateDocument then finds the new guid in that refreshed list. Of the basic operations, only
 * Delete is offered as allowed and only Delete is executed here.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    public class DocumentContainer : CoreObject<DocumentInfo, CoreObjectBase>
    {
        protected internal DocumentContainer(IApiService service, Guid coreObjectId, CoreObjectBase parent)
            : base(service, coreObjectId, parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
        }

        /// <summary>
        /// Gets the object with the provided info
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        public Document GetDocument(DocumentInfo documentInfo)
        {
            // GetChildCoreObject throws ArgumentException when the info is not in the current
            // Infos. Each call builds a new Document from a service response.
            return (Document) GetChildCoreObject(documentInfo);
        }

        /// <summary>
        /// Creates a new document object
        /// </summary>
        /// <param name="name"></param>
        /// <param name="suffix"></param>
        /// <param name="type"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public DocumentInfo CreateDocument(string name, string suffix, DocumentType type, Stream content)
        {
            // Records whether this method made the buffer itself, so the finally block disposes
            // only that buffer and never the caller's stream.
            bool createdLocally = false;
            MemoryStream copy = null;
            try
            {
                // A MemoryStream argument is sent as it is, at its current position, without being
                // copied.
                copy = content as MemoryStream;
                if (copy == null)
                {
                    copy = new MemoryStream();
                    createdLocally = true;
                    content.CopyTo(copy);
                    // The new copy is rewound so the service reads it from the first byte.
                    copy.Seek(0, SeekOrigin.Begin);
                }

                CreateDocumentResponse response = _apiService.CreateDocument(new CreateDocumentRequest
                {
                    CoreObjectId = CoreObjectId,
                    DocumentName = name,
                    DocumentSuffix = suffix,
                    DocumentType = type,
                    DocumentContent = copy
                });

                if (!response.Success)
                {
                    throw new ApiException(string.Format("Creating document failed: {0}", response.ErrorMessage));
                }

                // The list must be reloaded before the lookup below, because the new document
                // appears in Infos only after a refresh; without it GetDocumentInfo would throw.
                RefreshInfos();

                return GetDocumentInfo(response.DocumentGuid);
            }
            finally
            {
                // The finally block also runs when the service call or the lookup throws, so a
                // locally made copy is released either way.
                if (createdLocally)
                {
                    // ReSharper disable once PossibleNullReferenceException
                    copy.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the provided object
        /// </summary>
        /// <param name="documentInfo"></param>
        [Obsolete("Please use GetBasicOperations and ExecuteBasicOperation instead.")]
        public void DeleteDocument(DocumentInfo documentInfo)
        {
            DeleteDocumentResponse deleteDocumentResponse = _apiService.DeleteDocument(new DeleteDocumentRequest
            {
                CoreObjectId = CoreObjectId,
                DocumentGuid = documentInfo.LkDocumentGuid
            });

            if (!deleteDocumentResponse.Success)
            {
                throw new ApiException(string.Format("Deleting document failed: {0}", deleteDocumentResponse.ErrorMessage));
            }

            // Infos is reloaded from the service after the delete.
            RefreshInfos();
        }

        #region Infos

        /// <summary>
        /// Supplies the request the base uses to load this container's document list, keyed by its
        /// CoreObjectId.
        /// </summary>
        protected internal override CoreInfoResponse GetInfoResponse()
        {
            return _apiService.GetDocumentInfos(new GetDocumentInfosRequest(CoreObjectId));
        }

        #endregion

        #region ChildObject

        protected internal override CoreObjectBase CreateNewChild(ICoreInfo coreInfo)
        {
            // Expects a DocumentInfo; any other ICoreInfo throws InvalidCastException.
            DocumentInfo documentInfo = (DocumentInfo) coreInfo;

            CoreObjectResponse coreObjectResponse = _apiService.GetDocument(new DocumentCoreObjectRequest
            {
                CoreObjectId = CoreObjectId,
                LkDocumentGuid = documentInfo.LkDocumentGuid
            });

            if (!coreObjectResponse.Success)
            {
                throw new ApiException(string.Format("Creating elevation failed: {0}",
                    coreObjectResponse.ErrorMessage));
            }

            // The new Document carries the id the server issued and keeps this container as its
            // parent.
            return new Document(_apiService, coreObjectResponse.NewCoreObjectId, this, documentInfo);
        }

        #endregion

        /// <summary>
        /// Searches the current Infos linearly and returns the first info with a matching LK guid;
        /// when none matches it throws ApiException.
        /// </summary>
        private DocumentInfo GetDocumentInfo(Guid documentGuid)
        {
            foreach (DocumentInfo documentInfo in Infos)
            {
                if (documentInfo.LkDocumentGuid == documentGuid)
                {
                    return documentInfo;
                }
            }

            throw new ApiException(string.Format("Document ({0}) is not included in the info list.", documentGuid));
        }

        #region Basic Operations

        /// <summary>
        /// Starts from the base list, which is empty, and appends this container's four operations.
        /// </summary>
        protected override List<BasicOperationItem> GetBasicOperationItems(DocumentInfo sourceInfo)
        {
            List<BasicOperationItem> list = base.GetBasicOperationItems(sourceInfo);

            // Delete is the only operation marked allowed, with an empty reason.
            list.Add(new BasicOperationItem(BasicOperationMode.Delete, "Delete", "Deletes the document", true, string.Empty));
            var reason = "Not supported";
            list.Add(new BasicOperationItem(BasicOperationMode.Move, "Move", "Moves the document", false, reason));
            list.Add(new BasicOperationItem(BasicOperationMode.Copy, "Copy", "Copies the document", false, reason));
            list.Add(new BasicOperationItem(BasicOperationMode.Link, "Link", "Links the document", false, reason));

            return list;
        }

        public override DocumentInfo ExecuteBasicOperation(DocumentInfo sourceInfo, BasicOperationItem basicOperation, IDictionary<string, object> parameters)
        {
            // Throws for a null operation, a not-allowed operation, a null info or a null
            // parameter dictionary. Move, Copy and Link items built above are not allowed, so they
            // stop here with InvalidOperationException.
            CheckExecutingParameters(sourceInfo, basicOperation, parameters);

            if (basicOperation.Mode == BasicOperationMode.Delete)
            {
                DeleteDocument(sourceInfo);
                // Null is returned because a deleted document has no info left to return.
                return null;
            }

            // Other operations fall through to the base, which throws NotSupportedException.
            return base.ExecuteBasicOperation(sourceInfo, basicOperation, parameters);
        }

        #endregion
    }
}
