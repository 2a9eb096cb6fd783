/*
 * Retention flag and period, filled from the DataRetentionEnabled and DataRetentionTime entries.
 */
namespace Tallarel.BusinessView.Settings
{
    public interface IDataRetentionSettings
    {
        bool DataRetentionEnabled { get; set; }
        int DataRetentionPeriod { get; set; }
    }
}
