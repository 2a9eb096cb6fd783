namespace Tallarel.Core.Domain
{
    /// <summary>
    /// A request for a TResult, answered by its IQueryHandler through IUnitOfWork.GetQueryResult.
    /// </summary>
    public interface IQuery<TResult>
    {
    }
}
