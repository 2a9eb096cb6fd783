/*
 * Action model that inherits BaseNewAction and adds a single EmailDataModel argument.
 */
using Tallarel.Helpdesk.RestModels.Resources;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewEmailAction : BaseNewAction
    {
        public EmailDataModel Argument { get; set; }
    }
}
