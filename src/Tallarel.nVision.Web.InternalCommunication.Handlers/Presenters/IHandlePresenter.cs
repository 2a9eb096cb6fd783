/*
 * Maps a domain object to a response DTO, with a contravariant input and a covariant output.
 */
namespace Tallarel.nVision.Web.InternalCommunication.Handlers.Presenters
{
    public interface IHandlePresenter<in TPresentable, out TDto>
    {
        TDto Present(TPresentable presentable);
    }
}
