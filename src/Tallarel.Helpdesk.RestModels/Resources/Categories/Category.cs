/*
 * REST shapes for a category and for the lists of things that refer to one. With DataAnnotations
 * validation, a payload fails when a [Required] reference member such as Id, Name or one of the
 * four lists is null, while Description may be left out.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Categories
{
    /// <summary>
    /// Each list holds string entries for one kind of reference, and an empty sequence passes
    /// [Required]; only null fails.
    /// </summary>
    public class CategoryUsage
    {
        [Required]
        public System.Collections.Generic.IEnumerable<string> Articles { get; set; }
        
        [Required]
        public System.Collections.Generic.IEnumerable<string> Automations { get; set; }

        [Required]
        public System.Collections.Generic.IEnumerable<string> TicketAssignments { get; set; }

        [Required]
        public System.Collections.Generic.IEnumerable<string> UnclosedTickets { get; set; }
    }
	
    public class Category
    {
        [Required]
        public string Id { get; set; }

        [Required]
        public string Name { get; set; }

        public string Description { get; set; }

        [Required]
        public bool Default { get; set; }
        
        [Required]
        public bool Deleted { get; set; }

        [Required]
        public bool AvailableForAnonymousTicket { get; set; }

        [Required]
        public bool RestrictedVisibilityForTickets { get; set; }

        [Required]
        public bool RestrictedVisibilityForArticles { get; set; }
    }
}
