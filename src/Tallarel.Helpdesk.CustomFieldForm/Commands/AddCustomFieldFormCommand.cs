/*
 * Wraps a form update model as a command for creating a custom field form; the model is held as
 * given and stays settable.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;

namespace Tallarel.Helpdesk.CustomFieldForm.Commands
{
    public class AddCustomFieldFormCommand : ICommand
    {
        public AddCustomFieldFormCommand(CustomFieldFormUpdateModel model)
        {
            Model = model;
        }

        public CustomFieldFormUpdateModel Model { get; set; }
    }
}
