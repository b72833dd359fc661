/*
 * Describes a program runnable at login: its name, numeric Typ and login program category, plus
 * CoreInfoId.
 */
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class LoginRunnableProgramInternal : CoreInfoInternal
  {
    public string Name { get; set; }

    public int Typ { get; set; }

    public LoginProgramCategoryType Category { get; set; }
  }
}
