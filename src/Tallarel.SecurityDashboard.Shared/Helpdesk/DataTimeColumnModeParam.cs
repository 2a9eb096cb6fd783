/*
 * Lists two date column modes. OverRunDate is value 0 and is what ParseEnum returns when it cannot
 * parse the text.
 */
namespace Tallarel.SecurityDashboard.Shared.Helpdesk
{
    public enum DataTimeColumnModeParam
    {
        OverRunDate,
        TimeOfMetricExceed
    }
}
