/*
 * Defines a REST priority with id, default flag, deletion flag, name and sort order, and a usage
 * record that lists automations and unclosed tickets as strings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Priorities
{
    public class Priority
    {
        [Required]
        public string Id { get; set; }

        [Required]
        public bool Default { get; set; }

        [Required]
        public bool Deleted { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public int Order { get; set; }
    }

    public class PriorityUsage
    {
        [Required]
        public IEnumerable<string> Automations { get; set; }

        [Required]
        public IEnumerable<string> UnclosedTickets { get; set; }
    }
}
