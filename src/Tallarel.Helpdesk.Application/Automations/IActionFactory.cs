/*
 * Contract that builds a domain automation Action from a BaseNewAction request model.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.RestModels.New;
namespace Tallarel.Helpdesk.Application.Automations
{
    public interface IActionFactory
    {
        Action CreateAction(BaseNewAction newAction);
    }
}
