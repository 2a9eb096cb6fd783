/*
 * Domain event carrying a problem report: the reporter's address, description, subject, a view
 * link, a support address and a version string, each set once through the constructor and
 * read-only outside the class.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Email.DomainEvents
{
    public class ProblemReported : IDomainEvent
    {
        /// <summary>
        /// Parameters come in a different order from the assignments below, reporter address first
        /// and description before subject, so positional callers must follow this signature.
        /// </summary>
        public ProblemReported(string reporterEmailAddress, string description, string subject,
            string viewUrl, string tallarelSupportEmail, string version)
        {
            Subject = subject;
            Description = description;
            ViewUrl = viewUrl;
            TallarelSupportEmail = tallarelSupportEmail;
            Version = version;
            ReporterEmailAddress = reporterEmailAddress;
        }

        public string TallarelSupportEmail { get; private set; }
        public string Description { get; private set; }
        public string ReporterEmailAddress { get; private set; }
        public string Subject { get; private set; }
        public string Version { get; private set; }
        public string ViewUrl { get; private set; }
    }
}
