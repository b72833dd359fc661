/*
 * Describes a program runnable for a project: its name, numeric Typ, category enum and category
 * name, plus CoreInfoId.
 */
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ProjectRunnableProgramInternal : CoreInfoInternal
  {
    public string Name { get; set; }

    public int Typ { get; set; }

    public ProgramCategoryType Category { get; set; }

    public string CategoryName { get; set; }
  }
}
