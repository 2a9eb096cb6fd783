/*
 * Bundles the Guid of the custom field form to change with the update model holding its new
 * values; the constructor fills both public settable properties.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
using System;

namespace Tallarel.Helpdesk.CustomFieldForm.Commands
{
    public class UpdateCustomFieldFormCommand : ICommand
    {
        public UpdateCustomFieldFormCommand(Guid id, CustomFieldFormUpdateModel model)
        {
            Id = id;
            Model = model;
        }

        public Guid Id { get; set; }
        public CustomFieldFormUpdateModel Model { get; set; }
    }
}
