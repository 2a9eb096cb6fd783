/*
 * Maps any presentable value to a DTO through one generic call.
 */
using Tallarel.Helpdesk.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation
{
    public interface IPresenterFacade
    {
        TDto Present<TPresentable, TDto>(TPresentable presentable);
    }
}
