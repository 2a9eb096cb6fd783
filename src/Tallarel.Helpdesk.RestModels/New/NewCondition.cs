/*
 * Condition variant whose Argument is a single string.
 */
namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewCondition : BaseNewCondition
    {
        public string Argument { get; set; }
    }
}
