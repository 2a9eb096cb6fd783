/*
 * A non-generic marker interface plus a covariant generic form that exposes a read-only Id.
 */
namespace Tallarel.nVision.Web.DomainCore
{
    public interface IEntity
    {
    }

    public interface IEntity<out TPKey> : IEntity
    {
        TPKey Id { get; }
    }
}
