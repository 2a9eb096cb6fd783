/*
 * Pairs the Guid of an existing custom field with the model of its new values, giving a handler
 * both the target and the changes in one command.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.Commands
{
    public class UpdateCustomFieldCommand : ICommand
    {
        public UpdateCustomFieldCommand(Guid id, CustomFieldBaseUpdateModel model)
        {
            Id = id;
            Model = model;
        }

        public Guid Id { get; set; }
        public CustomFieldBaseUpdateModel Model { get; set; }
    }
}
