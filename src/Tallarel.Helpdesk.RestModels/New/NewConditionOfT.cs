/*
 * Generic condition variant whose Argument takes the type TArgument is closed over.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewCondition<TArgument> : BaseNewCondition
    {
        public TArgument Argument { get; set; }
    }
}
