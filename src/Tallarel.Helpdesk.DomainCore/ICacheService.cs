/*
 * Set and Get take no key, so cached entries can be told apart only by type T.
 */
namespace Tallarel.Helpdesk.DomainCore
{
    public interface ICacheService
    {
        T Get<T>();
        void Set<T>(T value);
    }
}
