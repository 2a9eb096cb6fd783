/*
 * Exposes an optional last-update date and an optional updater id.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

public interface IUpdateAudited
{
    DateTime? UpdatedDate { get; }
    int? UpdatedBy { get; }
}
