namespace Tallarel.BusinessView.Model.Implementation.Settings
{
    /// <summary>
    /// The name under which this business view service instance is known.
    /// </summary>
    public interface IInstanceConfig
    {
        string InstanceId { get; }
    }
}
