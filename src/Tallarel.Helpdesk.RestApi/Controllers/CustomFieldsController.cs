/*
 * Serves create, read, update and delete endpoints for custom fields, plus a usage lookup, all
 * through the unit of work. Write actions need the admin role, while reads need only
 * TallarelAuthorize. A command goes through ExecuteCommand, and SaveChangesAsync runs only when
 * that call returns true. Add and UpdateCustomField then query the field by identifier to build
 * their response. Add gets the identifier of the created field from a CustomFieldAdded event, so
 * its handler is registered on the event bus before the command runs. Bodies for writes are typed
 * as the base update model CustomFieldBaseUpdateModel and marked with SwaggerPolymorphicRequest.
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
    using Tallarel.Helpdesk.RestModels.Resources.CustomFields;
    using Tallarel.nVision.Web.NSwag.SwaggerPolymorphicSchema;
    using JetBrains.Annotations;
    using NSwag.Annotations;

    /// <summary>
    /// Контроллер для работы с пользовательскими полями.
    /// </summary>
    [RoutePrefix("custom-fields/fields")]
    public class CustomFieldsController : ApiController
    {
        /// <summary>
        /// Unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CustomFieldsController"/>.
        /// </summary>
        /// <param name="unitOfWork">Unit of work.</param>
        public CustomFieldsController([NotNull]IUnitOfWork unitOfWork)
        {
            // All command execution, querying, event registration and saving in this controller
            // goes through this one instance.
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Удаление пользовательского поля.
        /// </summary>
        /// <param name="param">Идентификатор поля.</param>
        /// <returns>Результат операции.</returns>
        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.NoContent, null)]
        public async Task<IHttpActionResult> DeleteCustomField([FromUri]GetItem<Guid> param)
        {
            // Saving is skipped when the delete command returns false.
            if (await _unitOfWork.ExecuteCommand(new DeleteCustomFieldCommand(param.Id)))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            // The action returns 204 whether or not the command returned true.
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Получить список пользовательских полей с пагинацией.
        /// </summary>
        /// <param name="queryParams">Параметры вывода списка с пагинацией.</param>
        /// <returns>Список полей.</returns>
        [HttpGet]
        [Route("")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(PaginationResult<CustomFieldBaseGetModel>))]
        public async Task<IHttpActionResult> GetAll([FromUri]GetCollectionQueryParams<Helpdesk.CustomFieldForm.Filters.CustomFields.CustomFieldSpecification, Helpdesk.CustomFieldForm.Ordering.CustomFields.CustomFieldOrdering> queryParams)
        {
            // queryParams combines a field filter specification with an ordering. The query
            // returns one page of the base get model inside PaginationResult.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldsQuery, PaginationResult<CustomFieldBaseGetModel>>(new GetCustomFieldsQuery(queryParams));

            return Ok(result);
        }

        /// <summary>
        /// Добавление пользовательского поля.
        /// </summary>
        /// <param name="model">Модель добавляемого поля.</param>
        /// <returns>Созданное поле.</returns>
        [HttpPost]
        [Route("")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CustomFieldBaseGetModel))]
        public async Task<IHttpActionResult> Add([FromBody, SwaggerPolymorphicRequest]CustomFieldBaseUpdateModel model)
        {
            // Remains Guid.Empty unless the CustomFieldAdded handler below sets it.
            var newId = Guid.Empty;
            // The handler must be registered before ExecuteCommand, or an event raised during the
            // command would be missed. The lambda writes the CustomFieldId it receives into newId.
            _unitOfWork.EventBus.Register<CustomFieldAdded>(new Core.Domain.DomainScopeEvent<CustomFieldAdded>(e => newId = e.CustomFieldId));
            // The command receives the model as its base type. Saving follows only a true result.
            if (await _unitOfWork.ExecuteCommand(new AddCustomFieldCommand(model)))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            // Runs after the optional save, using whatever newId holds. The response is the query
            // model, not the posted update model.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldByIdQuery, CustomFieldBaseGetModel>(new GetCustomFieldByIdQuery(newId));

            return Ok(result);
        }

        /// <summary>
        /// Получить пользовательское поле по идентификатору.
        /// </summary>
        /// <param name="param">Идентификатор поля.</param>
        /// <returns>Пользовательское поле.</returns>
        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CustomFieldBaseGetModel))]
        public async Task<IHttpActionResult> GetCustomFieldById([FromUri]GetItem<Guid> param)
        {
            // A read with no save. It needs TallarelAuthorize only.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldByIdQuery, CustomFieldBaseGetModel>(new GetCustomFieldByIdQuery(param.Id));

            return Ok(result);
        }

        /// <summary>
        /// Изменить данные пользовательского поля.
        /// </summary>
        /// <param name="param">Идентификатор поля.</param>
        /// <param name="model">Новые данные поля.</param>
        /// <returns>Результат операции.</returns>
        [HttpPut]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Admin)]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CustomFieldBaseGetModel))]
        public async Task<IHttpActionResult> UpdateCustomField([FromUri]GetItem<Guid> param, [FromBody, SwaggerPolymorphicRequest]CustomFieldBaseUpdateModel model)
        {
            // Builds one update command from the route identifier and the body model. Saving
            // depends on the command's result.
            if (await _unitOfWork.ExecuteCommand(new UpdateCustomFieldCommand(param.Id, model)))
            {
                await _unitOfWork.SaveChangesAsync();
            }

            // Reads the field again after the optional save, so the response reflects what the
            // query returns rather than the submitted model.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldByIdQuery, CustomFieldBaseGetModel>(new GetCustomFieldByIdQuery(param.Id));

            return Ok(result);
        }

        /// <summary>
        /// Показать удалится ли поле при удалении.
        /// </summary>
        /// <param name="param">Идентификатор поля.</param>
        /// <returns>Результат операции.</returns>
        [HttpGet]
        [Route("{id}/usage")]
        [TallarelAuthorize]
        [SwaggerResponse(HttpStatusCode.OK, typeof(CustomFieldUsage))]
        public async Task<IHttpActionResult> GetCustomFieldUsageById([FromUri]GetItem<Guid> param)
        {
            // Returns a CustomFieldUsage computed by the query for this field identifier. Nothing
            // is changed or saved.
            var result = await _unitOfWork.GetQueryResult<GetCustomFieldUsageByIdQuery, CustomFieldUsage>(new GetCustomFieldUsageByIdQuery(param.Id));

            return Ok(result);
        }
    }
}
