/*
 * Represents one document of a DocumentContainer as a remote core object. It copies the document's
 * content from the service into a stream the caller supplies, naming the document by its core
 * object id and by the LK document guid from its DocumentInfo.
 */
using System;
using System.IO;

using Telmelia.Lk.Api.Service.MC.Requests;
using Telmelia.Lk.Api.Service.MC.Responses;
using Telmelia.Lk.Api.Service.SC;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>
    /// Instance of a specific LK document object (forwarded to Api)
    /// </summary>
    public class Document : CoreObjectBase, ICoreObjectChild<DocumentContainer>
    {
        protected internal Document(IApiService service, Guid coreObjectId, DocumentContainer parent,
            DocumentInfo coreInfo)
            : base(service, coreObjectId, parent, coreInfo)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
        }

        public DocumentContainer Parent => (DocumentContainer) ParentCore;

        /// <summary>
        /// Gets the underlying document object
        /// </summary>
        /// <param name="target">Target Stream</param>
        public void GetContent(Stream target)
        {
            // CoreInfo holds the DocumentInfo that was passed to the constructor, so the cast
            // reads the guid of this document.
            DocumentContentResponse response = _apiService.GetDocumentContent(new DocumentContentRequest
            {
                CoreObjectId = CoreObjectId,
                LkDocumentGuid = ((DocumentInfo) CoreInfo).LkDocumentGuid
            });

            if (!response.Success)
            {
                throw new Exception(string.Format("Getting document content failed: {0}", response.ErrorMessage));
            }
            // When the service sends no stream, the target is left untouched and is not rewound.
            if (response.StreamData == null)
            {
                return;
            }

            // The response stream is disposed once it has been copied.
            using (response.StreamData)
            {
                response.StreamData.CopyTo(target);
            }
            // The target is rewound so the caller can read it from the start. This requires a
            // seekable stream.
            target.Seek(0, SeekOrigin.Begin);
        }

        CoreObjectBase ICoreObjectChild.Parent => Parent;
    }
}
