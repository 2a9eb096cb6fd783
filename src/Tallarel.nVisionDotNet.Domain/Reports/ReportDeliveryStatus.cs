/*
 * Gives the states of a report's e-mail delivery, numbered from zero. Queued, the last member, is
 * 5.
 */
namespace Tallarel.nVisionDotNet.Domain.Reports;

public enum ReportDeliveryStatus
{
    NotApplicable,
    WaitingForGeneration,
    Pending,
    Sent,
    Failed,
    Queued
}
