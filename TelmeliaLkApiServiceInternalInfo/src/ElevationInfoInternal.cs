/*
 * Mutable data record for an elevation that inherits CoreInfoId and adds its own Guid and its
 * version's Guid, a number, four separate description strings, size, dates, status, surfaces and
 * segment infos. The properties have no validation or defaults, so reference-typed ones such as
 * SegmentInfos and both SurfaceData values stay null until set.
 */
using System;
using System.Collections.Generic;
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ElevationInfoInternal : CoreInfoInternal
  {
    public Guid ElevationGuid { get; set; }

    public Guid VersionGuid { get; set; }

    public string Number { get; set; }

    public string UserDescription { get; set; }

    public string ModelDescription { get; set; }

    public string AutomaticDescription { get; set; }

    public string SystemDescription { get; set; }

    public double Amount { get; set; }

    public bool Deleted { get; set; }

    public string CreatedByUser { get; set; }

    /// <summary>
    /// Both dates are unsigned 64-bit integers, and this class does no conversion on them.
    /// </summary>
    public ulong CreatedDate { get; set; }

    public ulong LastChangeDate { get; set; }

    public double Height { get; set; }

    public double Width { get; set; }

    /// <summary>
    /// UValue is kept as text, not as a number like Height and Width.
    /// </summary>
    public string UValue { get; set; }

    public SurfaceData SurfaceBaseElement { get; set; }

    public SurfaceData SurfaceFrameElement { get; set; }

    public string Phase { get; set; }
    
    /// <summary>
    /// Status is held both as an enum and as a separate name string, and nothing here keeps the two
    /// in step.
    /// </summary>
    public ElevationStatus StatusId { get; set; }

    public string StatusName { get; set; }

    public IList<SegmentInfo> SegmentInfos { get; set; }

    public string CloudUrn { get; set; }
  }
}
