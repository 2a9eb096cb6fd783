/*
 * Serves create, read, update and delete endpoints for custom field forms, passing every call
 * through the unit of work. Writes run a command with ExecuteCommand and call SaveChangesAsync
 * only when the command returns true. Reads run a query with GetQueryResult. Add and
 * UpdateCustomForm end by querying the form again by its identifier, so the response shows the
 * query model after the save. Add learns the new identifier from a CustomFieldFormAdded event on
 * the unit of work's event bus, so its handler has to be registered before the command runs.
 */
namespace Tallarel.Helpdesk.RestApi.Controllers
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Net;
    using System.Threading.Tasks;
    using System.Web.Http;

    using Tallarel.Core.Domain;
    using Tallarel.Core.Domain.Model.Rest;
    using Tallarel.Core.Domain.Model.Users.Helpdesk;
    using Tallarel.Helpdesk.CustomFieldForm.Commands;
    using Tallarel.Helpdesk.CustomFieldForm.DomainEvents;
    using Tallarel.Helpdesk.CustomFieldForm.Queries;
    using Tallarel.Helpdesk.RestApi.Attributes;
    using Tallarel.Helpdesk.RestModels.Resources.CustomFieldForms;
    using JetBrains.Annotations;
    using NSwag.Annotations;

    /// <summary>
    /// Контроллер для работы с формами пользовательских полей.
    /// </summary>
    [RoutePrefix("custom-fields/forms")]
    public class CustomFieldFormsController : ApiController
    {
        /// <summary>
        /// Unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CustomFieldFormsController"/>.
        /// </summary>
        /// <param name="unitOfWork">Unit of work.</param>
        public CustomFieldFormsController([NotNull]IUnitOfWork unitOfWork)
        {
            // Commands, queries, the event bus and saving all come through this single dependency.
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Удаление формы пользовательского поля.
        /// </summary>
        /// <param name="param">Идентификатор формы.</param>
        /// <returns>Результат операции.</returns>
        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public async Task<IHttpActionResult> DeleteCustomForm([FromUri]GetItem<Guid> param)
        {
            // The command result decides whether anything is saved. When it is false nothing is
            // written, but the action still returns 204 below.
            if (await _unitOfWork.ExecuteCommand(new DeleteCustomFieldFormCommand(param.Id)))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            // 204 is returned on both branches of the check above, so the status does not show
            // whether a form was removed.
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Получить список форм пользовательских полей с пагинацией.
        /// </summary>
        /// <param name="queryParams">Параметры вывода списка с пагинацией.</param>
        /// <returns>Список форм.</returns>
        [HttpGet]
        [Route("")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<CustomFieldFormGetModel>))]
        public async Task<IHttpActionResult> GetAll([FromUri]GetCollectionQueryParams<Helpdesk.CustomFieldForm.Filters.CustomFieldForms.CustomFieldFormSpecification, Helpdesk.CustomFieldForm.Ordering.CustomFieldForms.CustomFieldFormOrdering> queryParams)
        {
            // queryParams holds a form filter specification and an ordering. The query applies
            // them and returns one page wrapped in PaginationResult.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldFormsQuery, PaginationResult<CustomFieldFormGetModel>>(new GetCustomFieldFormsQuery(queryParams));

            return Ok(result);
        }

        /// <summary>
        /// Добавление формы пользовательского поля.
        /// </summary>
        /// <param name="model">Модель добавляемой формы.</param>
        /// <returns>Созданная форма.</returns>
        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CustomFieldFormGetModel))]
        public async Task<IHttpActionResult> Add([FromBody]CustomFieldFormUpdateModel model)
        {
            // Starts at Guid.Empty and is set only by the event handler registered next.
            var newId = Guid.Empty;
            // Registering before ExecuteCommand lets the handler catch an event raised while the
            // command runs. The lambda closes over newId and writes the form identifier into it.
            _unitOfWork.EventBus.Register<CustomFieldFormAdded>(new Core.Domain.DomainScopeEvent<CustomFieldFormAdded>(e => newId = e.CustomFieldFormId));
            if (await _unitOfWork.ExecuteCommand(new AddCustomFieldFormCommand(model)))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            // Runs whether or not the command returned true, using whatever value newId holds at
            // this point.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldFormByIdQuery, CustomFieldFormGetModel>(new GetCustomFieldFormByIdQuery(newId));

            return Ok(result);
        }

        /// <summary>
        /// Получить форму пользовательских полей по идентификатору.
        /// </summary>
        /// <param name="param">Идентификатор формы.</param>
        /// <returns>Форма пользовательских полей.</returns>
        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CustomFieldFormGetModel))]
        public async Task<IHttpActionResult> GetCustomFormById([FromUri]GetItem<Guid> param)
        {
            // A read only, with no save. It needs TallarelAuthorize but not the admin role.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldFormByIdQuery, CustomFieldFormGetModel>(new GetCustomFieldFormByIdQuery(param.Id));

            return Ok(result);
        }

        /// <summary>
        /// Изменить данные формы пользовательских полей.
        /// </summary>
        /// <param name="param">Идентификатор формы.</param>
        /// <param name="model">Новые данные формы.</param>
        /// <returns>Результат операции.</returns>
        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CustomFieldFormGetModel))]
        public async Task<IHttpActionResult> UpdateCustomForm([FromUri]GetItem<Guid> param, [FromBody]CustomFieldFormUpdateModel model)
        {
            // The route supplies the identifier through GetItem and the body supplies the new
            // data. Both go into one update command.
            if (await _unitOfWork.ExecuteCommand(new UpdateCustomFieldFormCommand(param.Id, model)))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            // Returns the form as the query sees it after the optional save.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldFormByIdQuery, CustomFieldFormGetModel>(new GetCustomFieldFormByIdQuery(param.Id));

            return Ok(result);
        }
    }
}
