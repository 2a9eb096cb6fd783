/*
 * Summary of a custom field form: identity, name, author and last change time. The full form model
 * extends it, and custom field read models list their forms with it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;

namespace Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms
{
    public class CustomFieldFormSimpleGetModel
    {
        [Required]
        public Guid Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public User Author { get; set; }

        [Required]
        public DateTime LastUpdate { get; set; }
    }
}
