/*
 * Two data classes group reports: a category holds its type, a name and a list of report items,
 * and each item has an id, name, rank and favorite flag.
 */
using System.Collections.Generic;
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ReportItemInternal
  {
    public int Id { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Rank is a plain int, and nothing here sorts ReportItems by it.
    /// </summary>
    public int Rank { get; set; }

    public bool Favorite { get; set; }
  }
  
  public class ReportCategoryInternal
  {
    public ReportCategoryType Category { get; set; }
    
    public string Name { get; set; }

    public IList<ReportItemInternal> ReportItems { get; set; }
  }
}
