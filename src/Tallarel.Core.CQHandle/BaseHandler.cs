/*
 * An empty abstract base class that the license query handler derives from.
 */
namespace Tallarel.Core.CQHandle
{
    public abstract class BaseHandler
    {
    }
}
