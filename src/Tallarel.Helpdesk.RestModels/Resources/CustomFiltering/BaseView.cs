/*
 * Root of the view models, read and written through a "viewType" discriminator. Seven view types
 * map to ViewSimple, and only AbsentUserTickets maps to AbsentUserTicketsView.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using NJsonSchema.Converters;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    [JsonInheritanceConverter(typeof(BaseView), "viewType")]
    [JsonInheritance(nameof(ViewType.Custom), typeof(ViewSimple))]
    [JsonInheritance(nameof(ViewType.AllTickets), typeof(ViewSimple))]
    [JsonInheritance(nameof(ViewType.AssignedToMe), typeof(ViewSimple))]
    [JsonInheritance(nameof(ViewType.WatchedTickets), typeof(ViewSimple))]
    [JsonInheritance(nameof(ViewType.MyTickets), typeof(ViewSimple))]
    [JsonInheritance(nameof(ViewType.GlobalAdminsCustom), typeof(ViewSimple))]
    [JsonInheritance(nameof(ViewType.NeedsMyApproval), typeof(ViewSimple))]
    [JsonInheritance(nameof(ViewType.AbsentUserTickets), typeof(AbsentUserTicketsView))]
    public abstract class BaseView
    {
        /// <summary>
        /// Settable rather than fixed by a constructor, because seven view types share ViewSimple
        /// and the class alone cannot tell them apart.
        /// </summary>
        [Required]
        public ViewType ViewType { get; set; }
    }
}
