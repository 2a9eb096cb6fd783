namespace Tallarel.Helpdesk.CourierApi.Modules
{
    /// <summary>
    /// Knowledge-base questions nVision asks the Helpdesk.
    /// </summary>
    public interface IArticleModule
    {
        bool AnyPublishedArticleExist();
    }
}
