/*
 * Command naming the custom field to delete by its Guid identifier, which the constructor sets.
 */
using Tallarel.Core.Domain;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.Commands
{
    public class DeleteCustomFieldCommand : ICommand
    {
        public DeleteCustomFieldCommand(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }
    }
}
