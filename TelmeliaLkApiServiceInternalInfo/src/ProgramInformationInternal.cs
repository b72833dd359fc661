/*
 * Pairs a distribution and an edition, each given as an integer id with its name.
 */
namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ProgramInformationInternal
  {
    public int DistributionId { get; set; }

    public string DistributionName { get; set; }

    public int EditionId { get; set; }

    public string EditionName { get; set; }
  }
}
