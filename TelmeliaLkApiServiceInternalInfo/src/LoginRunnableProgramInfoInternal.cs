/*
 * Holds a program's name, Typ and login category as settable properties with no validation,
 * extending CoreInfoInternal.
 */
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
    public class LoginRunnableProgramInfoInternal : CoreInfoInternal
    {
        public string Name { get; set; }
        public int Typ { get; set; }
        public LoginProgramCategoryType Category { get; set; }       
    }
}
