/*
 * Typed view of one document's info record, reading its values from the internal record held by
 * the CoreInfo base; Parent is the owning DocumentContainer.
 */
using System;

using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class DocumentInfo : CoreInfo<DocumentContainer>, ICoreInfoDeletable
    {
        public DocumentInfo(DocumentInfoInternal infoInternal, DocumentContainer parent)
            : base(infoInternal, parent)
        {
        }

        /// <summary>
        /// The cast holds because the constructor accepts only a DocumentInfoInternal.
        /// </summary>
        private DocumentInfoInternal TypedInfoInternal => (DocumentInfoInternal) InfoInternal;

        public Guid LkDocumentGuid => TypedInfoInternal.DocumentGuid;

        public DocumentType Type => TypedInfoInternal.Type;

        public string FileName => TypedInfoInternal.FileName;

        public string Suffix => TypedInfoInternal.Suffix;

        /// <summary>
        /// Always false for documents.
        /// </summary>
        public bool Deleted => false;
    }
}
