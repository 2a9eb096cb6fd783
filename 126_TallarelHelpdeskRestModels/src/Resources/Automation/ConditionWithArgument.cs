namespace Tallarel.Helpdesk.RestModels.Resources.Automation
{
    /// <summary>
    /// Condition that carries a single string value.
    /// </summary>
    public class ConditionWithArgument : Condition
    {
        public string Argument { get; set; }
    }
}
