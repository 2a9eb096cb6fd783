/*
 * Exposes only a creation date, with no creator id, unlike ICreationAudited.
 */
namespace Tallarel.nVisionDotNet.Common.Domain.Aggregates
{
    public interface IHasCreationDate
    {
        DateTime CreationDate { get; }
    }
}
