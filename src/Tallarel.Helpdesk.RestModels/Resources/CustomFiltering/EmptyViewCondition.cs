/*
 * Condition with only a subject and no operator or argument; the Watched subject maps here.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.CustomFiltering
{
    public class EmptyViewCondition : ViewBaseCondition
    {
    }
}
