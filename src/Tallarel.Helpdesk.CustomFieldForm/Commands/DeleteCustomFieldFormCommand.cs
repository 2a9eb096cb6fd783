/*
 * Command carrying only the Guid of the custom field form to delete; the public setter allows
 * later reassignment.
 */
using Tallarel.Core.Domain;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.Commands
{
    public class DeleteCustomFieldFormCommand : ICommand
    {
        public DeleteCustomFieldFormCommand(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }
    }
}
