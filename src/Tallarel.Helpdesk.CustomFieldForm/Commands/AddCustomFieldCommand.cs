/*
 * Carries the update model for a new custom field as a command; the constructor stores the given
 * model unchanged, null included.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.RestModels.Resources.CustomFields;

namespace Tallarel.Helpdesk.CustomFieldForm.Commands
{
    public class AddCustomFieldCommand : ICommand
    {
        public AddCustomFieldCommand(CustomFieldBaseUpdateModel model)
        {
            Model = model;
        }

        public CustomFieldBaseUpdateModel Model { get; set; }
    }
}
