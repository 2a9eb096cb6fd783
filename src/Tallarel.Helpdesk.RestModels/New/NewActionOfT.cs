/*
 * Generic action variant whose Argument takes the type TArgument is closed over.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewAction<TArgument> : BaseNewAction
    {
        public TArgument Argument { get; set; }
    }
}
