namespace Tallarel.BusinessView.RestApi.Presentation.Presenters
{
    /// <summary>
    /// The BusinessView presenters' name for the shared IPresenter: a BusinessView presenter is
    /// also an nVision IPresenter, which the module's IPresenterFacade resolves.
    /// </summary>
    public interface IPresenter<in TPresentable, out TDto> : Tallarel.nVision.Web.RestApi.Presentation.Presenters.IPresenter<TPresentable, TDto>
    {
    }
}
