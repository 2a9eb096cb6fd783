/*
 * Command that changes two settings together: an anonymous-ticket state and a
 * whistleblower-identity value, each given as an enum.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain.Model.Settings;

namespace Tallarel.HelpDesk.Domain.Command.Settings
{
    public class ChangeAnonymousTicketModeCommand : ICommand
    {
        [Required]
        public AnonymousTicketStateEnum State { get; set; }
        
        [Required]
        public WhistleblowerIdentityEnum WhistleblowerIdentity { get; set; }
    }
}
