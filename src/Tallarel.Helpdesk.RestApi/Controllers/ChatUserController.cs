namespace Tallarel.Helpdesk.RestApi.Controllers
{
    using System.Linq;
    using System.Net;
    using System.Web.Http;

    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Model.Rest;
    using Tallarel.Helpdesk.Application.Chat;
    using Tallarel.Helpdesk.Chat.Filters;
    using Tallarel.Helpdesk.RestApi.Attributes;
    using Tallarel.Helpdesk.RestModels.Resources;

    using HelpDesk.Domain.Interface.Chat;
    using Tallarel.HelpDesk.Domain.Model.Chat;

    using JetBrains.Annotations;

    using NSwag.Annotations;

    using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

    using IPresenterFacade = Tallarel.nVision.Web.RestApi.Presentation.Presenters.IPresenterFacade;

    /// <summary>
    /// Представляет REST контроллер пользователя чата.
    /// </summary>
    [RoutePrefix("chat")]
    [ConnectProMode]
    public class ChatUserController : ApiController
    {
        /// <summary>
        /// Класс предоставляющий информацию о пользователях чата.
        /// </summary>
        private readonly IChatUserDomainService _chatUserDomainService;

        /// <summary>
        /// Класс для работы с избранными пользователями чата.
        /// </summary>
        private readonly FavoriteGroupApplicationService _favoriteApplicationService;

        /// <summary>
        /// Прослойка над приложением контроллера обработчиков событий.
        /// </summary>
        private readonly IPresenterFacade _presenter;

        /// <summary>
        /// Unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Инициализирует новый экземпляр объекта класса <see cref="ChatUserController"/>.
        /// </summary>
        /// <param name="favoriteApplicationService">Класс для работы с избранными пользователями чата.</param>
        /// <param name="chatUserDomainService">Класс, предоставляющий информацию о пользователях чата.</param>
        /// <param name="unitOfWork">Unit of work.</param>
        /// <param name="presenter">Класс фасад для обработчиков событий.</param>
        public ChatUserController(
            [NotNull]FavoriteGroupApplicationService favoriteApplicationService,
            [NotNull]IChatUserDomainService chatUserDomainService,
            IUnitOfWork unitOfWork,
            [NotNull]IPresenterFacade presenter)
        {
            _favoriteApplicationService = favoriteApplicationService;
            _chatUserDomainService = chatUserDomainService;
            _unitOfWork = unitOfWork;
            _presenter = presenter;
        }

        /// <summary>
        /// Добавляет пользователя чата с необходимым идентификатором в избранное.
        /// </summary>
        /// <param name="model">Параметры запроса. Объект класса <see cref="FavoriteContact"/>.</param>
        /// <returns><see cref="HttpStatusCode.Created"/></returns>
        [HttpPost]
        [Route("favorites")]
        [TallarelChatAuthorize(false, false, false)]
        [SwaggerResponse(HttpStatusCode.Created, null)]
        public IHttpActionResult AddUserToFavorites([FromBody] FavoriteContact model)
        {
            // The favourite is keyed only by the user id from the body; a null body fails when
            // FavoriteUserId is read.
            _favoriteApplicationService.AddUserToFavorites(model.FavoriteUserId);

            // Adding to favourites is persisted here; without SaveChanges the call would return
            // 201 with nothing stored.
            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.Created);
        }

        /// <summary>
        /// Удаляет пользователя чата с необходимым идентификатором из избранного.
        /// </summary>
        /// <param name="model">Параметры запроса. Объект класса <see cref="FavoriteContact"/>.</param>
        /// <returns><see cref="HttpStatusCode.NoContent"/></returns>
        [HttpDelete]
        [Route("favorites")]
        [TallarelChatAuthorize(false, false, false)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult DeleteUserFromFavorites([FromBody] FavoriteContact model)
        {
            // The id arrives in the body of a DELETE request, so clients must send a JSON body
            // rather than a query string.
            _favoriteApplicationService.RemoveUserFromFavorites(model.FavoriteUserId);

            _unitOfWork.SaveChanges();

            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Возвращает коллекцию пользователей, которые онлайн.
        /// </summary>
        /// <param name="filter">Дополнительная фильтрация. Объект класса <see cref="OnlineChatUserSpecification"/>.</param>
        /// <returns>Идентификаторы пользователей, которые онлайн.</returns>
        [HttpGet]
        [Route("users/online")]
        [TallarelChatAuthorize(false, false, false)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(int[]))]
        public IHttpActionResult GetOnlineUsers([FromUri]OnlineChatUserSpecification filter = null)
        {
            // An absent filter becomes a fresh default specification, so the domain service never
            // receives null.
            ChatUser[] userOnlineIds = _chatUserDomainService.GetOnlineUsers(filter ?? new OnlineChatUserSpecification());

            // Only ids are returned, matching the int[] response type, not full user records.
            var result = userOnlineIds.Select(x => x.Id).ToArray();

            return Ok(result);
        }

        /// <summary>
        /// Возвращает пользователя чата по идентификатору.
        /// </summary>
        /// <param name="model">Параметры запроса. Объект класса <see cref="GetItem{Int}"/>.</param>
        /// <returns>Пользователь чата.</returns>
        [HttpGet]
        [Route("users/{id:int}")]
        [TallarelChatAuthorize(false, false, false)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(Tallarel.Helpdesk.RestModels.Resources.Chat.ChatUser))]
        public IHttpActionResult GetUser([FromUri]GetItem<int> model)
        {
            // The lookup uses the route id bound into GetItem; the {id:int} constraint rejects
            // non-numeric ids before this runs.
            ChatUser chatUser = _chatUserDomainService.Get(model.Id);
            // Full type names are needed because the domain and REST models are both called
            // ChatUser.
            Tallarel.Helpdesk.RestModels.Resources.Chat.ChatUser result = _presenter.Present<Tallarel.HelpDesk.Domain.Model.Chat.ChatUser, Tallarel.Helpdesk.RestModels.Resources.Chat.ChatUser>(chatUser);

            return Ok(result);
        }

        /// <summary>
        /// Проверяет, актуален ли пользователь чата.
        /// Если клиент передал валидный токен, то пользователя чата продляем (т.е. он в сети).
        /// Далее действие пользователя чата устаревает, если клиент перестал опрашивать сервер.
        /// </summary>
        /// <returns>
        /// Статусный код <see cref="HttpStatusCode.NoContent"/>.
        /// В случае неактивности пользователя чата, возвращает ошибку.
        /// </returns>
        [HttpGet]
        [Route("active")]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public IHttpActionResult IsActive()
        {
            // The check runs in the body rather than as an attribute; a failed check ends the
            // request with an error, otherwise the user stays marked as active.
            this.RequireChatAuthentication(false);

            return StatusCode(HttpStatusCode.NoContent);
        }
    }
}
