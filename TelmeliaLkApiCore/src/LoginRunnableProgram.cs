/*
 * Read-only view of a program entry available at login, forwarding its name and category, and the
 * internal Typ value as Id.
 */
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class LoginRunnableProgram
    {
        private readonly LoginRunnableProgramInternal _programInternal;

        public LoginRunnableProgram(LoginRunnableProgramInternal programInternal)
        {
            _programInternal = programInternal;
        }

        public string Name => _programInternal.Name;

        public int Id => _programInternal.Typ;

        public LoginProgramCategoryType Category => _programInternal.Category;
    }
}
