/*
 * Orders private messages by CreationDate; the direction defaults to descending (asc = false), so
 * the newest messages come first unless ascending is requested.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using PrivateMessageModel = Tallarel.Helpdesk.DomainModel.Chat.PrivateMessage;

namespace Tallarel.Helpdesk.Chat.Ordering.PrivateMessages
{
	public class CreationDateOrder : AOrder<PrivateMessageModel, DateTime>
	{
		public CreationDateOrder(bool asc = false) : base(asc) {}

		public override Expression<Func<PrivateMessageModel, DateTime>> OrderFunc
		{
			get { return m => m.CreationDate; }
		}
	}
}
