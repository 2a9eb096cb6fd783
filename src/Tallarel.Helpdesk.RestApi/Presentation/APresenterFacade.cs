/*
 * Present fetches the presenter for a source and target type pair from the subclass's GetPresenter
 * and delegates the conversion to it.
 */
using Tallarel.Helpdesk.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation
{
    public abstract class APresenterFacade : IPresenterFacade
    {
        public TDto Present<TPresentable, TDto>(TPresentable presentable)
        {
            var presenter = this.GetPresenter<TPresentable, TDto>();
            return presenter.Present(presentable);
        }

        protected abstract IPresenter<TPresentable, TDto> GetPresenter<TPresentable, TDto>();
    }
}
