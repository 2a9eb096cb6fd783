/*
 * Maps a value to its DTO by resolving IPresenter<TPresentable, TDto> from the container on each
 * call and returning its result; a type pair with no registered presenter fails at resolution.
 */
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using Castle.Windsor;

namespace Tallarel.nVision.Web.RestApiHost
{
    public class Presenter : IPresenterFacade
    {
        private readonly IWindsorContainer _container;

        public Presenter(IWindsorContainer container)
        {
            _container = container;
        }

        public TDto Present<TPresentable, TDto>(TPresentable presentable)
        {
            var presenter = _container.Resolve<IPresenter<TPresentable, TDto>>();

            return presenter.Present(presentable);
        }
    }
}
