/*
 * Builds the base REST chat-event DTO from a domain room event by copying the event's id, its
 * room's id and its creation date; subclasses fix the concrete event and DTO types and may
 * override Present to fill further fields.
 */
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public abstract class RoomEventPresenter<TPresentable, TDto> : IPresenter<TPresentable, TDto> where TPresentable : Helpdesk.DomainModel.Chat.RoomEvent where TDto : RestModels.Resources.Chat.RoomEvent, new()
    {
        /// <summary>
        /// Held for subclasses; the base Present does not read it.
        /// </summary>
        protected readonly IOriginContext _originContext;

        protected RoomEventPresenter(IOriginContext originContext)
        {
            _originContext = originContext;
        }

        public virtual TDto Present(TPresentable presentable)
        {
            var dto = new TDto
                          {
                              Id = presentable.Id,
                              RoomId = presentable.Room.Id,
                              CreationDate = presentable.CreationDate
                          };

            return dto;
        }
    }
}
