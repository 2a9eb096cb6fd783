/*
 * Settings body holding the anonymous ticket state and the whistleblower identity option, both
 * marked required.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Settings;

namespace Tallarel.Helpdesk.RestApi.Models.Settings
{
    public class AnonymousTicketModeModel
    {
        [Required]
        public AnonymousTicketStateEnum State { get; set; }

        [Required]
        public WhistleblowerIdentityEnum WhistleblowerIdentity { get; set; }
    }
}
