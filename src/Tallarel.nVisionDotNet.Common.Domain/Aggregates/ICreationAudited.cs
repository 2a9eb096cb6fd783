/*
 * Exposes an entity's creation date and the optional id of its creator.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates;

public interface ICreationAudited
{
    DateTime CreatedDate { get; }
    int? CreatedBy { get; }
}
