namespace Tallarel.Helpdesk.RestApi.Controllers
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Net;
    using System.Web.Http;

    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Model.Rest;
    using Tallarel.Helpdesk.Application.Chat;
    using Tallarel.Helpdesk.Chat.Rooms;
    using Tallarel.Helpdesk.DomainModel.Chat;
    using Tallarel.Helpdesk.RestApi.Attributes;
    using Tallarel.Helpdesk.RestModels.New.Chat;
    using Tallarel.Helpdesk.RestModels.Resources.Chat;
    using Tallarel.Helpdesk.RestModels.Update;
    using Tallarel.nVision.Web.RestApi.Binders;

    using JetBrains.Annotations;

    using NSwag.Annotations;

    using System.Linq;

    using Tallarel.Helpdesk.RestModelConverters;

    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

    /// <summary>
    /// Представляет REST контроллер для работы с "комнатами" чата.
    /// </summary>
    [RoutePrefix("chat")]
    [ConnectProMode]
    public class ChatRoomsController : ApiController
    {
        /// <summary>
        /// Прослойка над приложением контроллера обработчиков событий.
        /// </summary>
        private readonly IPresenterFacade _presenter;

        /// <summary>
        /// Прослойка над приложением работы с комнатами.
        /// </summary>
        private readonly RoomApplicationService _roomApplicationService;

        /// <summary>
        /// Прослойка над приложением работы с сообщениями в комнате.
        /// </summary>
        private readonly RoomMessagesApplicationService _roomMessagesApplicationService;

        /// <summary>
        /// Конвертер модели обновления комнаты в доменную модель для обновления.
        /// </summary>
        private readonly IRestModelConverter<RoomUpdate, RoomUpdater> _roomUpdaterConverter;

        /// <summary>
        /// Unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Инициализирует новый экземпляр объекта класса <see cref="ChatRoomsController"/>.
        /// </summary>
        /// <param name="unitOfWork">Unit of work.</param>
        /// <param name="roomApplicationService">Сервис приложения для работы с комнатами.</param>
        /// <param name="roomMessagesApplicationService">Сервис приложения для работы с сообщениями в комнате.</param>
        /// <param name="presenter">Класс фасад для обработчиков событий.</param>
        /// /// <param name="roomUpdaterConverter">Конвертер модели обновления комнаты в доменную модель для обновления.</param>
        public ChatRoomsController(
            IUnitOfWork unitOfWork,
            RoomApplicationService roomApplicationService,
            RoomMessagesApplicationService roomMessagesApplicationService,
            IRestModelConverter<RoomUpdate, RoomUpdater> roomUpdaterConverter,
            // ReSharper disable once SuggestBaseTypeForParameter
            IPresenterFacade presenter)
            : base()
        {
            _roomApplicationService = roomApplicationService;
            _unitOfWork = unitOfWork;
            _roomUpdaterConverter = roomUpdaterConverter;
            _presenter = presenter;
            _roomMessagesApplicationService = roomMessagesApplicationService;
        }

        /// <summary>
        /// Производит создание новой "комнаты" чата.
        /// </summary>
        /// <param name="model">Параметры запроса. Объект класса <see cref="NewRoom"/>.</param>
        /// <returns>Идентификатор созданной комнаты.</returns>
        [HttpPost]
        [Route("rooms")]
        [TallarelChatAuthorize(true, true, false)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(GetItem<Guid>))]
        public IHttpActionResult CreateNewRoom([FromBody]NewRoom model)
        {
            // A missing member list becomes an empty array, so a room can be created with no
            // invited members; a null model itself is not guarded and fails on model.Title.
            var newId = _roomApplicationService.CreateRoom(model.Title, model.MembersToAdd?.ToArray() ?? Array.Empty<int>());

            // Nothing is persisted until SaveChanges, so the room and its members are written
            // together after CreateRoom returns the new id.
            _unitOfWork.SaveChanges();

            // Replies 201 Created although the Swagger attribute above declares 200 OK; clients
            // reading the generated contract should expect either.
            return Content(HttpStatusCode.Created, new GetItem<Guid> {Id = newId});
        }

        /// <summary>
        /// Редактирует информацию о "комнате" чата.
        /// </summary>
        /// <param name="id">Идентификатор комнаты чата.</param>
        /// <param name="model">Параметры запроса. Объект класса <see cref="RoomUpdate"/>.</param>
        /// <returns><see cref="HttpStatusCode.NoContent"/>.</returns>
        [HttpPut]
        [Route("rooms/{id}")]
        [TallarelChatAuthorize(true, true, false)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult UpdateRoom([FromUri][Required] Guid id, [FromBodyAndUri] RoomUpdate model)
        {
            // The route id overrides any id sent in the body, so the converter always sees the
            // room named in the URL.
            model.Id = id;
            // The converter must run after the id is set, since the updater it builds carries that
            // id.
            var updater = _roomUpdaterConverter.Convert(model);

            _roomApplicationService.Update(updater);

            // Update only changes tracked entities; without SaveChanges the edit would be lost
            // when the request ends.
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Производит выход из "комнаты" чата.
        /// </summary>
        /// <param name="id">Идентификатор комнаты чата.</param>
        /// <returns><see cref="HttpStatusCode.NoContent"/>.</returns>
        [HttpPost]
        [Route("rooms/{id}/leave")]
        [TallarelChatAuthorize(true, true, false)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult LeaveRoom([FromUri][Required] Guid id)
        {
            // Leave acts for the calling user on the given room; the change is written only by the
            // SaveChanges that follows.
            _roomApplicationService.Leave(id);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Возвращает коллекцию "комнат" чата, в которые поступили новые сообщения.
        /// </summary>
        /// <returns>Коллекция "комнат" чата, в которые поступили новые сообщения.</returns>
        [HttpGet]
        [Route("rooms/with-new-messages")]
        [TallarelChatAuthorize(false, false, false)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Guid[]))]
        public IHttpActionResult GetRoomsWithNewMessages()
        {
            // A caller who only has support access gets an empty list at once, and the message
            // service is never queried for them.
            if (this.HasOnlySupport())
            {
                return Ok(new System.Collections.Generic.List<Guid>());
            }

            // Returns room entities; only their ids are sent to the client.
            var rooms = _roomMessagesApplicationService.GetRoomsWithNewMessages();

            // Select is lazy, so the ids are enumerated when the response is serialised, not here.
            return Ok(rooms.Select(x => x.Id));
        }

        /// <summary>
        /// Производит получение "комнаты" чата по её идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор комнаты чата.</param>
        /// <returns>Найденная комната.</returns>
        [HttpGet]
        [Route("rooms/{id}")]
        [TallarelChatAuthorize(true, false, false)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(BaseRoom))]
        public IHttpActionResult GetRoomById([FromUri][Required] Guid id)
        {
            // GetMyRoom limits the lookup to rooms of the current user, not any room by id.
            Room entity = _roomApplicationService.GetMyRoom(id);
            // The presenter maps the domain Room to the BaseRoom resource returned to the client.
            BaseRoom result = _presenter.Present<Room, BaseRoom>(entity);

            return Ok(result);
        }
    }
}
