namespace Tallarel.nVision.Web.RestApi.Presentation.Presenters
{
    /// <summary>
    /// Turns one domain value into its REST resource. The installers register every presenter under
    /// its closed IPresenter interfaces, so IPresenterFacade finds it by the pair of types.
    /// </summary>
    public interface IPresenter<in TPresentable, out TDto>
    {
        TDto Present(TPresentable presentable);
    }
}
