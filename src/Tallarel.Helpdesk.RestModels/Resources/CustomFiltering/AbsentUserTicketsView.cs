/*
 * View type chosen for the AbsentUserTickets discriminator, adding the absent user to the plain
 * view fields.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class AbsentUserTicketsView : ViewSimple
    {
        [Required]
        public User AbsentUser { get; set; }
    }
}
