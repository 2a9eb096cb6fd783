/*
 * Kinds of origin; values count from 0 in declaration order.
 */
namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.SmartTime;

public enum OriginType
{
    User,
    ProductivityAlerts,
    NVision,
    DataRetentionClean,
    UserMerging,
    Job,
    Web,
}
