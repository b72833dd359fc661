/*
 * Describes a document by its own Guid, document type, file name and suffix, on top of the
 * inherited CoreInfoId.
 */
using System;
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class DocumentInfoInternal : CoreInfoInternal
  {
    public Guid DocumentGuid { get; set; }
    
    public DocumentType Type { get; set; }

    public string FileName { get; set; }

    public string Suffix { get; set; }
  }
}
