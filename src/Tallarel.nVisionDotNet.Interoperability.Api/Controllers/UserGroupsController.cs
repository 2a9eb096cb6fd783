/*
 * Lists user groups as a page and looks one up by id, both through MediatR, at
 * v1/service/user-groups and api/user-groups. The string passed to Authorize is a policy name, so
 * every action needs the Admin policy.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Queries;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Tallarel.nVisionDotNet.Interoperability.Api.Controllers;

[Authorize("Admin")]
[ApiController]
[Route("v1/service/user-groups")]
[Route("api/user-groups")]
public class UserGroupsController : ControllerBase
{
    private readonly IMediator _mediator;

    public UserGroupsController(IMediator mediator)
    {
        _mediator = mediator;
    }

    [HttpGet]
    [Route("")]
    [ProducesResponseType(typeof(PageResultV2<UserGroupDto>), 200)]
    public async Task<ActionResult<PageResultV2<UserGroupDto>>> GetAll(GetUserGroupsQuery query)
    {
        // No cancellation token is passed, so the request's abort signal never reaches the
        // mediator.
        var response = await _mediator.Send(query);
        return Ok(response);
    }

    [HttpGet]
    [Route("{id:int}")]
    [ProducesResponseType(typeof(UserGroupDto), 200)]
    public async Task<ActionResult<UserGroupDto>> Get(GetUserGroupByIdQuery query)
    {
        var userGroup = await _mediator.Send(query);
        // The throw expression runs only when the mediator returns null, raising
        // NotFoundSimpleException with the requested id; a non-null group is returned with 200.
        return Ok(userGroup ?? throw new NotFoundSimpleException<int>(query.Id));
    }
}
