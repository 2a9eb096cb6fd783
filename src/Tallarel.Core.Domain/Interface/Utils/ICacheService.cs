/*
 * Cache whose Get and Set take no key besides the type argument T.
 */
namespace Tallarel.Core.Domain.Interface.Utils;

public interface ICacheService
{
    T Get<T>();

    void Set<T>(T value);
}
