/*
 * Exposes the program's distribution and edition ids and names as read-only properties. Each value
 * is read from the wrapped internal info object at the moment it is asked for. Only code inside
 * this assembly can create an instance.
 */
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class ProgramInformation
    {
        protected internal ProgramInformationInternal InfoInternal { get; set; }

        internal ProgramInformation(ProgramInformationInternal programInformationInternal)
        {
            InfoInternal = programInformationInternal;
        }


        public int DistributionId
        {
            get { return InfoInternal.DistributionId; }
        }

        public string DistributionName
        {
            get { return InfoInternal.DistributionName; }
        }

        public int EditionId
        {
            get { return InfoInternal.EditionId; }
        }

        public string EditionName
        {
            get { return InfoInternal.EditionName; }
        }
    }
}
