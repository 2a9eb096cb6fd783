/*
 * Abstract bases for actions and conditions, each carrying its kind as a Type string. The action
 * variants here carry an Argument that is either a single string or an int array.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public abstract class BaseNewAction
    {
        public string Type { get; set; }
    }
    public abstract class BaseNewCondition
    {
        public string Operator { get; set; }
        public string Type { get; set; }
    }
    public class NewAction : BaseNewAction
    {
        public string Argument { get; set; }
    }

    public class NewAddTicketWatcherAction : BaseNewAction
    {
        public int[] Argument { get; set; }
    }
}
