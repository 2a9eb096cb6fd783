namespace Tallarel.Helpdesk.RestModels.Resources.Automation
{
    /// <summary>
    /// Condition that carries its operator and a single value as strings.
    /// </summary>
    public class ConditionWithArgument : Condition
    {
        public string Operator { get; set; }
        public string Argument { get; set; }
    }
}
