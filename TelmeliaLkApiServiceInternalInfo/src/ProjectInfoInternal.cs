/*
 * Data record for a project: name, path, two Guids, a deletion flag, creation and change dates,
 * person in charge, job and offer numbers, addresses and fabrication unit status, plus the
 * inherited CoreInfoId.
 */
using System;
using System.Collections.Generic;
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ProjectInfoInternal : CoreInfoInternal
  {
    public string Name { get; set; }

    public string Path { get; set; }

    public Guid ProjectGuid { get; set; }

    /// <summary>
    /// Nothing here ties ProjectBlobGuid to ProjectGuid, and each is set on its own.
    /// </summary>
    public Guid ProjectBlobGuid { get; set; }

    public bool Deleted { get; set; }

    public ulong CreatedDate { get; set; }

    public ulong LastChangeDate { get; set; }

    public string PersonInCharge { get; set; }
    
    public string JobNumber { get; set; }

    public string OfferNumber { get; set; }

    /// <summary>
    /// Addresses is null, not an empty list, until it is assigned.
    /// </summary>
    public IList<ProjectAddress> Addresses { get; set; }

    public FabricationUnitStatus FabricationUnitStatus { get; set; }
  }
}
