/*
 * An automation with actions, conditions, trigger, quantifier, subject, active and deleted flags
 * and a creation date, plus a smaller AutomationSimple with only id, subject and deleted flag.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Automation
{
    public class AutomationSimple
    {
        [Required]
        public bool Deleted { get; set; }
        [Required]
        public string Id { get; set; }
        [Required]
        public string Subject { get; set; }
    }

    public class Automation
    {
        /// <summary>
        /// Action and Condition here are the classes of this namespace, not System.Action, because
        /// members of the enclosing namespace are looked up before types brought in by using
        /// System.
        /// </summary>
        [Required]
        public List<Action> Actions { get; set; }
        [Required]
        public AutomationTrigger AutomationTrigger { get; set; }

        [Required]
        public List<Condition> Conditions { get; set; }

        [Required]
        public bool Deleted { get; set; } = false;
        public string Description { get; set; }

        [Required]
        public string Id { get; set; }

        [Required]
        public bool IsActive { get; set; }

        [Required]
        public string Quantifier { get; set; }

        [Required]
        public string Subject { get; set; }

        [Required]
        public DateTime CreationDate { get; set; }
    }
}
