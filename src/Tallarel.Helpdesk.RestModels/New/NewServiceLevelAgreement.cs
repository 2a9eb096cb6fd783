/*
 * Pairs a name and description with one NewMetric, which converts implicitly to
 * ServiceLevelAgreementUpdate.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewServiceLevelAgreement
    {
        public string Description { get; set; }
        public NewMetric Metric { get; set; }
        public string Name { get; set; }
    }
}
