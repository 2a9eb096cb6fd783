namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    /// <summary>
    /// The Helpdesk presenters' name for the shared IPresenter: a Helpdesk presenter is also an
    /// nVision IPresenter, which the module's IPresenterFacade resolves.
    /// </summary>
    public interface IPresenter<in TPresentable, out TDto> : Tallarel.nVision.Web.RestApi.Presentation.Presenters.IPresenter<TPresentable, TDto>
    {
    }
}
