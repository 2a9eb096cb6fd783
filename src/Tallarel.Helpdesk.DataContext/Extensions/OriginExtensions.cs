/*
 * Maps a helpdesk origin to the core connection origin type: null gives Unknown, user and
 * anonymous origins give User, NVision gives Courier, and six automated kinds give Background.
 */
using System;

using Tallarel.Core.Domain.Model;

namespace Tallarel.Helpdesk.DataContext.Extensions
{
	public static class OriginExtensions
	{
		public static ConnectionOriginType ToConnectionOriginType(this DomainModel.Origin origin)
		{
			if (origin == null)
			{
				return ConnectionOriginType.Unknown;
			}
			
			switch (origin.Type)
			{
				case DomainModel.OriginType.User:
				case DomainModel.OriginType.Anonymous:
					return ConnectionOriginType.User;

				case DomainModel.OriginType.NVision:
					return ConnectionOriginType.Courier;

				case DomainModel.OriginType.Automation:
				case DomainModel.OriginType.TicketAssignment:
				case DomainModel.OriginType.Job:
				case DomainModel.OriginType.Notification:
				case DomainModel.OriginType.UserMerging:
				case DomainModel.OriginType.ApprovalFlow:
					return ConnectionOriginType.Background;

				// Any origin type not listed above throws, so a new OriginType value needs a case
				// here.
				default:
					throw new ArgumentOutOfRangeException(nameof(origin.Type), origin.Type, null);
			}
		}
	}
}
