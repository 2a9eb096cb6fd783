/*
 * Extension method that creates a room-event DTO and copies the id, the room id and the creation
 * date. Each room-event presenter calls it first and then adds its own fields.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.RestModels.Resources.Chat;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public static class RoomEventPresenter
    {
        public static TDto Present<TPresentable, TDto>(this TPresentable presentable)
            where TPresentable : DomainModel.Chat.RoomEvent
            where TDto : RestModels.Resources.Chat.RoomEvent, new()
        {
            var result = new TDto();
            result.Id = presentable.Id;
            // Room is dereferenced here, so every event passed in must have a non-null Room.
            result.RoomId = presentable.Room.Id;
            result.CreationDate = presentable.CreationDate;
            return result;
        }
    }
}
