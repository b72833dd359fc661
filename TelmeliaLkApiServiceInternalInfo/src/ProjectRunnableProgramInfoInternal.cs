/*
 * Holds a program's name, Typ, project category and a separate category name string, all settable
 * with no checks linking them, extending CoreInfoInternal.
 */
using Telmelia.Lk.Api.Service.DC;

namespace Telmelia.Lk.Api.Service.Internal.Infos
{
    public class ProjectRunnableProgramInfoInternal : CoreInfoInternal
    {
        public string Name { get; set; }
        public int Typ { get; set; }
        public ProgramCategoryType Category { get; set; }
        public string CategoryName { get; set; }
    }
}
