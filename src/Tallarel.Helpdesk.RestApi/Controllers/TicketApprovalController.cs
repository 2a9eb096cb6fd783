/*
 * Serves the REST endpoints under tickets/{ticketId}/approval-path for a ticket's approval path,
 * its approvers and their decisions. Each write action wraps the route values and body in a
 * command and passes it to the unit of work's ExecuteCommand. It calls SaveChangesAsync only when
 * that returns true, and it returns the same success status either way. The read action loads the
 * ticket from the repository and converts it to the approval-path model with positions. Adding an
 * approver also registers a handler on the unit of work's event bus before the command runs, so
 * the response can report the order of the new position.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestModels.Approval;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain.Command.Tickets;
using Tallarel.HelpDesk.Domain.Command.Tickets.Approval;
using Tallarel.nVision.Web.NSwag.SwaggerVariantResponse;
using NSwag.Annotations;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
	/// <summary>
	/// The class-level Swagger attributes document the 401 and 500 responses once for every action
	/// under the tickets prefix.
	/// </summary>
	[RoutePrefix("tickets")]
	[SwaggerResponse(HttpStatusCode.Unauthorized, typeof(ServerError), Description = "Bearer token is not present or invalid")]
	[SwaggerResponse(HttpStatusCode.InternalServerError, typeof(ServerError), Description = "Unexpected server-side error")]
	public class TicketApprovalController : ApiController
	{
		/// <summary>
		/// This one unit of work executes every command, holds the event bus used by
		/// AddTicketApprover and persists changes.
		/// </summary>
		private readonly IUnitOfWork _unitOfWork;
		/// <summary>
		/// Only Get reads through the repository; every write goes through commands on the unit of
		/// work.
		/// </summary>
		private readonly ITicketRepository _ticketRepository;

		public TicketApprovalController(IUnitOfWork unitOfWork, ITicketRepository ticketRepository)
		{
			_unitOfWork = unitOfWork;
			_ticketRepository = ticketRepository;
		}

		[HttpPost]
		[Route("{ticketId}/approval-path")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Object has been created")]
		public async Task<IHttpActionResult> CreateApprovalPath([Required][FromUri] Guid ticketId, [Required][FromBody] AddTicketApprovalPathCommandInput input)
		{
			// Override = false is the only difference from the PUT action, which sends the same
			// input type with Override = true. The command handler decides what each value means
			// for an existing path.
			if (await _unitOfWork.ExecuteCommand(new BaseTicketCommand<AddTicketApprovalPathCommandInput>
			{
				TicketId = ticketId,
				Input = input,
				Override = false
			}))
			{
				// The save is skipped when ExecuteCommand returns false, but the client still gets
				// 204.
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPut]
		[Route("{ticketId}/approval-path")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Object has been created")]
		public async Task<IHttpActionResult> UpdateApprovalPath([Required][FromUri] Guid ticketId, [Required][FromBody] AddTicketApprovalPathCommandInput input)
		{
			if (await _unitOfWork.ExecuteCommand(new BaseTicketCommand<AddTicketApprovalPathCommandInput>
			{
				TicketId = ticketId,
				Input = input,
				Override = true
			}))
			{
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpGet]
		[Route("{ticketId}/approval-path")]
		[SwaggerResponse(HttpStatusCode.OK, typeof(TicketApprovalPathDtoWithPosition))]
		[SwaggerVariantResponse(null, typeof(TicketApprovalPathDtoWithPosition), HttpStatusCode.OK, IsNullable = true)]
		public IHttpActionResult Get([Required][FromUri] Guid ticketId)
		{
			// This action has no TallarelAuthorize roles, so this call is its only access check
			// and it places no role restriction.
			this.RequireAuthentication();
			var ticket = _ticketRepository.Get(ticketId);
			// The nullable variant-response attribute documents that this body can be null.
			return Ok(ticket.ToApprovalPathRestWithPositions());
		}

		[HttpPatch]
		[Route("{ticketId}/approval-path")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
		public async Task<IHttpActionResult> ChangeApprovalType([Required][FromUri] Guid ticketId, [Required][FromBody] ChangeTicketApprovalPathTypeCommandInput input)
		{
			// Override is not set here, so the command keeps its default value.
			if (await _unitOfWork.ExecuteCommand(new BaseTicketCommand<ChangeTicketApprovalPathTypeCommandInput>
			{
				TicketId = ticketId,
				Input = input
			}))
			{
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpDelete]
		[Route("{ticketId}/approval-path")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
		public async Task<IHttpActionResult> Delete([Required][FromUri] Guid ticketId)
		{
			// Deletion uses its own command type rather than BaseTicketCommand.
			if (await _unitOfWork.ExecuteCommand(new DeleteTicketApprovalPathCommand
			{
				TicketId = ticketId
			}))
			{
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPost]
		[Route("{ticketId}/approval-path/approver")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		[SwaggerResponse(HttpStatusCode.Created, null, Description = "Approver has been added")]
		public async Task<IHttpActionResult> AddTicketApprover(
			[Required][FromUri] Guid ticketId,
			[Required][FromBody] AddTicketApproverCommand cmd)
		{
			// The route value overwrites any TicketId sent in the body, so the URL decides which
			// ticket is changed.
			cmd.TicketId = ticketId;
			// The order stays 0 if no TicketApproverAdded event is seen or its NewPosition is
			// null, and the 201 response then carries Order 0.
			int newOrder = 0;
			// The handler is registered before ExecuteCommand so it is in place for an event
			// raised while the command runs or the changes are saved. The lambda writes into the
			// local newOrder through a closure.
			_unitOfWork.EventBus.Register(new DomainScopeEvent<TicketApprovePathEvent>(e =>
			{
				if (e.Type == TicketApprovePathEventTypeEnum.TicketApproverAdded)
				{
					// Events of other types on the same bus are ignored here.
					newOrder = e.NewPosition?.Order ?? 0;
				}
			}));

			if (await _unitOfWork.ExecuteCommand(cmd))
			{
				await _unitOfWork.SaveChangesAsync();
			}
			// This returns 201 even when ExecuteCommand returned false and nothing was saved.
			return Content(HttpStatusCode.Created, new AddedPositionOrder()
			{
				Order = newOrder
			});
		}

		[HttpDelete]
		[Route("{ticketId}/approval-path/approver/{positionOrder}")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
		public async Task<IHttpActionResult> RemoveTicketApprover([Required][FromUri] Guid ticketId, [Required][FromUri] int positionOrder)
		{
			if (await _unitOfWork.ExecuteCommand(new RemoveTicketApproverCommand
			{
				TicketId = ticketId,
				PositionOrder = positionOrder,
			}))
			{
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPut]
		[Route("{ticketId}/approval-path/approver/{positionOrder}")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
		public async Task<IHttpActionResult> ChangeTicketApprover(
			[Required][FromUri] Guid ticketId,
			[Required][FromUri] int positionOrder,
			[Required][FromBody] ChangeTicketApproverCommand cmd)
		{
			// Both route values overwrite the matching body fields before the command runs.
			cmd.TicketId = ticketId;
			cmd.PositionOrder = positionOrder;
			if(await _unitOfWork.ExecuteCommand(cmd))
			{
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPut]
		[Route("{ticketId}/approval-path/approver/{positionOrder}/swap")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
		public async Task<IHttpActionResult> SwapApproverOrders(
			[Required][FromUri] Guid ticketId,
			[Required][FromUri] int positionOrder,
			[Required][FromBody] SwapApproverOrdersCommand cmd)
		{
			// As in ChangeTicketApprover, the route values replace any TicketId or PositionOrder
			// in the body.
			cmd.TicketId = ticketId;
			cmd.PositionOrder = positionOrder;
			if (await _unitOfWork.ExecuteCommand(cmd))
			{
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpPut]
		[Route("{ticketId}/approval-path/decision")]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
		public async Task<IHttpActionResult> MakeDecision([Required][FromUri] Guid ticketId, [Required][FromBody] DecisionDto decision)
		{
			// No roles are listed for this action, so any authenticated user may call it. The
			// user's id tells the command whose position is deciding.
			var user = this.RequireAuthentication();
			
			// Accept true maps to Accepted and false to Rejected; Pending is kept for
			// withdrawal.
			if (await _unitOfWork.ExecuteCommand(new MakeDecisionCommand()
			{
				UserId = user.User.Id,
				Decision = decision.Accept ? ApprovalResultType.Accepted : ApprovalResultType.Rejected,
				TicketId = ticketId,
				Content = decision.Content,
			}))
			{
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}

		[HttpDelete]
		[Route("{ticketId}/approval-path/decision/{positionOrder}")]
		[SwaggerResponse(HttpStatusCode.NoContent, null, Description = "Operation succeed")]
		[TallarelAuthorize(UserRoleHd.Admin, UserRoleHd.Agent)]
		public async Task<IHttpActionResult> WithdrawnDecision([Required][FromUri] Guid ticketId, [Required][FromUri] int positionOrder)
		{
			// The returned user is discarded because the command picks the position by its order.
			this.RequireAuthentication();

			// Withdrawing reuses MakeDecisionCommand with Decision Pending and a PositionOrder
			// instead of a UserId, so the position is picked by order rather than by the calling
			// user.
			if (await _unitOfWork.ExecuteCommand(new MakeDecisionCommand()
			{
				PositionOrder = positionOrder,
				Decision = ApprovalResultType.Pending,
				TicketId = ticketId,
			}))
			{
				await _unitOfWork.SaveChangesAsync();
			}

			return StatusCode(HttpStatusCode.NoContent);
		}
	}
}
