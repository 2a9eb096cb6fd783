namespace Tallarel.nVision.Web.RestApi.Presentation.Presenters
{
    /// <summary>
    /// Turns a presentable value into its DTO type chosen by the caller, through the presenter
    /// registered for that pair of types.
    /// </summary>
    public interface IPresenterFacade
    {
        TDto Present<TPresentable, TDto>(TPresentable presentable);
    }
}
