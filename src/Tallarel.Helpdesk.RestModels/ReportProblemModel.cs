/*
 * Carries a user's problem report as four plain strings, with no validation attributes.
 */
namespace Tallarel.Helpdesk.RestModels
{
    public class ReportProblemModel
    {
        public string Description { get; set; }
        public string Subject { get; set; }
        public string Version { get; set; }
        public string ViewUrl { get; set; }
    }
}
