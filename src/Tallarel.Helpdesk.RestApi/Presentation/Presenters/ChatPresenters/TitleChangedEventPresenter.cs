/*
 * Presents a chat title change by taking the shared room-event fields and adding the new title.
 */
using Tallarel.Helpdesk.RestModels.Resources.Chat.RoomEvents;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ChatPresenters
{
    public sealed class TitleChangedEventPresenter : IPresenter<DomainModel.Chat.RoomEvents.TitleChangedEvent, TitleChangedEvent>
    {
        public TitleChangedEvent Present(DomainModel.Chat.RoomEvents.TitleChangedEvent presentable)
        {
            var presentation = presentable.Present<DomainModel.Chat.RoomEvents.TitleChangedEvent, TitleChangedEvent>();
            // The domain property Title is exposed in the REST DTO under the name NewTitle.
            presentation.NewTitle = presentable.Title;
            return presentation;
        }
    }
}
