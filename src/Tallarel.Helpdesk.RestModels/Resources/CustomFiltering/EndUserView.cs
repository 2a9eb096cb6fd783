/*
 * End-user view that carries only its type, with no discriminator mapping and no subclasses.
 */
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class EndUserView
    {
        [Required]
        public EndUserViewType ViewType { get; set; }
    }
}
