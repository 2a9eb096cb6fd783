/*
 * Maps a ticket assignment domain object to its REST resource. Scalar fields are copied, the user
 * is converted through extension methods, and each assignment condition goes through a presenter
 * picked by type from an injected dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.TicketsPresenters
{
	public class TicketAssignmentPresenter : IPresenter<Tallarel.Helpdesk.DomainModel.TicketAssignments.TicketAssignment, Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketAssignment>
										 
	{
		/// <summary>
		/// Keyed by the base type of a condition's runtime class, not by the runtime class itself,
		/// so every condition type that reaches Present needs an entry under its base type.
		/// </summary>
		private readonly IDictionary<Type, IPresenter<TicketAssignmentCondition, BaseTicketAssignmentConditionGetModel>> _contditionPresenters;

		public TicketAssignmentPresenter(IDictionary<Type, IPresenter<TicketAssignmentCondition, BaseTicketAssignmentConditionGetModel>> contditionPresenters)
		{
			_contditionPresenters = contditionPresenters;
		}

		public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketAssignment Present(Tallarel.Helpdesk.DomainModel.TicketAssignments.TicketAssignment presentable)
		{
			return new RestModels.Resources.Tickets.TicketAssignment
			{
				Id = presentable.Id.ToString(),
				Deleted = presentable.Deleted,
				User = presentable.User.ToRest().AsUserExtended(),
				IsActive = presentable.IsActive,
				Quantifier = presentable.QuantifierTicketAssignment,
				Conditions = presentable.TicketAssignmentConditions.ToList().Select(x =>
					_contditionPresenters[x.GetType().BaseType]
					.Present(x)).ToList()
			};
		}
	}
}
