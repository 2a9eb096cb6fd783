/*
 * Counts of applications at each productivity level: productive, unproductive and neutral.
 */
namespace Tallarel.BusinessView.DomainModel.DTO.Applications
{
    public class ApplicationStatisticsModel
    {
        public int CountOfProductivityApps { get; set; }
        public int CountOfUnProductiveApps { get; set; }
        public int CountOfNeutralApps { get; set; }
    }
}
