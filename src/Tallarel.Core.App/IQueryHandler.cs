/*
 * The contract for asynchronous query handlers, which HandlerContainer finds and registers per
 * query and result type.
 */
using Tallarel.Core.Domain;
using System.Threading.Tasks;


namespace Tallarel.Core.App
{
    public interface IQueryHandler<in TQuery, TResult>
        where TQuery : IQuery<TResult>
    {
        Task<TResult> HandleQuery(TQuery query);
    }
}
