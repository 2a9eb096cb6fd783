/*
 * Supplies APresenterFacade with presenters by resolving IPresenter<TPresentable, TDto> from the
 * Windsor container on each GetPresenter call, so lifestyles follow the container registrations.
 */
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestApi.Presentation.Presenters;

using Castle.Windsor;

namespace Tallarel.Helpdesk.RestApiHost
{
    public class Presenter : APresenterFacade
    {
        private readonly IWindsorContainer _container;

        public Presenter(IWindsorContainer container)
        {
            _container = container;
        }

        protected override IPresenter<TPresentable, TDto> GetPresenter<TPresentable, TDto>()
        {
            return _container.Resolve<IPresenter<TPresentable, TDto>>();
        }
    }
}
