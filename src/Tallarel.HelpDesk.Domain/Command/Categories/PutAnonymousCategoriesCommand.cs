/*
 * Command carrying a required array of category ids; Required rejects a null array but lets an
 * empty one through.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.Core.Domain;

namespace Tallarel.HelpDesk.Domain.Command.Categories
{
    public class PutAnonymousCategoriesCommand : ICommand
    {
        [Required]
        public Guid[] CategoryIds { get; set; }
    }
}
