/*
 * Exposes create, read, update and delete for script categories under api/script-categories by
 * forwarding each bound query or command to MediatR and turning the outcome into an HTTP status.
 * The class-level Authorize requires a signed-in user, and each action also requires a policy:
 * ScriptOperator to read and ScriptAdmin to change. Of the declared error statuses, only Get's 404
 * is returned here; the 400, 409 and 422 responses (and the other 404s) can only come from
 * exceptions thrown out of Send.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Commands;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Queries;
using Tallarel.nVisionDotNet.Scripts.Contracts.Common;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Scripts.Api.Controllers;

[Authorize]
[ApiController]
[Route("api/script-categories")]
public class ScriptCategoryController(IMediator mediator) :
   ControllerBase
{
   private readonly IMediator mediator = mediator;

   [HttpGet]
   [Route("")]
   [Authorize("ScriptOperator")]
   [ProducesResponseType(typeof(PageResultV2<ScriptCategoryDto>), StatusCodes.Status200OK)]
   public async Task<ActionResult<PageResultV2<ScriptCategoryDto>>> GetAll(GetScriptCategoriesQuery query)
      => Ok(await mediator.Send(query));

   [HttpGet]
   [Route("{id:guid}")]
   [Authorize("ScriptOperator")]
   [ProducesResponseType(typeof(ScriptCategoryDto), StatusCodes.Status200OK)]
   public async Task<ActionResult<ScriptCategoryDto>> Get(GetScriptCategoryByIdQuery query)
   {
      // A null result from the handler means no category has that id, so the action returns 404
      // instead of 200.
      ScriptCategoryDto? result = await mediator.Send(query);
      
      return result is null
         ? NotFound()
         : Ok(result);
   }

   [HttpPost]
   [Route("")]
   [Authorize("ScriptAdmin")]
   [ProducesResponseType<Guid>(StatusCodes.Status201Created)]
   [ProducesResponseType<ValidationExceptionResponse>(StatusCodes.Status400BadRequest)]
   [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status409Conflict)]
   public async Task<ActionResult<Guid>> Create(CreateScriptCategoryCommand command, 
      CancellationToken cancellationToken)
   {
      Guid result = await mediator.Send(command, cancellationToken);

      // Puts a Location header pointing at Get in the response, with the new id as the body. The
      // anonymous property must be named id to fill the {id:guid} route parameter, or the link
      // cannot be built.
      return CreatedAtAction(nameof(Get), 
         new{id = result}, 
         result);
   }

   [HttpPut]
   [Route("{id:guid}")]
   [Authorize("ScriptAdmin")]
   [ProducesResponseType(StatusCodes.Status204NoContent)]
   [ProducesResponseType<ValidationExceptionResponse>(StatusCodes.Status400BadRequest)]
   [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status409Conflict)]
   [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status404NotFound)]
   [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status422UnprocessableEntity)]
   public async Task<IActionResult> Update(UpdateScriptCategoryCommand command,
      CancellationToken cancellationToken)
   {
      // Nothing is returned on success, so every failure has to arrive as an exception from the
      // handler.
      await mediator.Send(command, cancellationToken);

      return NoContent();
   }

   [HttpDelete]
   [Route("{id:guid}")]
   [Authorize("ScriptAdmin")]
   [ProducesResponseType(StatusCodes.Status204NoContent)]
   [ProducesResponseType<ErrorResponse<ErrorCode>>(StatusCodes.Status422UnprocessableEntity)]
   public async Task<IActionResult> Delete(Guid id,
      CancellationToken cancellationToken)
   {
      // Unlike the other actions, this one takes only the id from the route and builds the command
      // itself.
      await mediator.Send(new DeleteScriptCategoryCommand(id), cancellationToken);
      return NoContent();
   }
}
