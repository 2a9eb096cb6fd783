/*
 * Stores and queries private chat messages through the chat context, and every call except
 * GetImplicitly throws a ForbiddenException while chat is disabled. Add checks the message and
 * both users, registers the message with the context's PrivateMessages set, and then announces it
 * on the event bus. The Get overloads lead into _Get, which chains the filters and applies an
 * ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Chat.Messages.Events;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Ordering.PrivateMessages;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.DomainModel.Chat;

namespace Tallarel.Helpdesk.Chat.Messages
{
	public class PrivateMessageRepository : IPrivateMessageRepository, IPrivateMessageRepositoryForIndexRebuild
	{
		private readonly IActiveModulesConfig _chatConfig;
		private readonly IChatContext _context;
		private readonly IEventBus _eventBus;
		private readonly IOriginContext _originContext;

		public PrivateMessageRepository(
			IChatContext context,
			IEventBus eventBus,
			IActiveModulesConfig chatConfig,
			IOriginContext originContext)
		{
			_context = context;
			_eventBus = eventBus;
			_chatConfig = chatConfig;
			_originContext = originContext;
		}

		public void Add(DomainModel.Chat.PrivateMessage message)
		{
			Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));
			Require.NotEmpty(message, () => new ArgumentException<DomainModel.Chat.PrivateMessage>("Message is empty"));
			Require.NotEmpty(message.Sender, () => new ArgumentException<DomainModel.Users.User>("Sender is not set"));
			Require.NotEmpty(message.Receiver, () => new ArgumentException<DomainModel.Users.User>("Receiver is not set"));
			// All the checks above run before this line, so a disabled chat or a missing sender or
			// receiver leaves the context untouched and raises no event.
			_context.PrivateMessages.Add(message);
			_eventBus.Trigger(new NewMessageAdded(message, _originContext.Origin));
		}

		public IOrderedQueryable<DomainModel.Chat.PrivateMessage> Get(IEnumerable<IFilter<DomainModel.Chat.PrivateMessage>> filters = null)
		{
			Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));
			// The default ordering is CreationDateOrder with its default descending direction, so
			// the newest messages come first.
			return Get(filters, new CreationDateOrder());
		}

		public IOrderedQueryable<DomainModel.Chat.PrivateMessage> Get(IEnumerable<IFilter<DomainModel.Chat.PrivateMessage>> filters, IOrder<DomainModel.Chat.PrivateMessage> ordering)
		{
			Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));
			return _Get(filters, ordering);
		}

		public DomainModel.Chat.PrivateMessage Get(Guid id)
		{
			Require.IsTrue(_chatConfig.ChatIsEnabled, () => new ForbiddenException("Chat is disabled"));
			var message = _context.PrivateMessages.Find(id);
			// Find returns null for an unknown id, and that null is turned into a
			// NotFoundException instead of being returned.
			Require.NotEmpty(message, () => new NotFoundException<DomainModel.Chat.PrivateMessage>());
			return message;
		}

		/// <inheritdoc />
		public IOrderedQueryable<PrivateMessage> GetImplicitly(
			IEnumerable<IFilter<PrivateMessage>> filters = null)
		{
			// Unlike the Get overloads, this skips the chat-enabled check, so it returns messages
			// even while chat is disabled, ordered newest first.
			return _Get(filters, new CreationDateOrder());
		}

		private IOrderedQueryable<DomainModel.Chat.PrivateMessage> _Get(IEnumerable<IFilter<DomainModel.Chat.PrivateMessage>> filters, IOrder<DomainModel.Chat.PrivateMessage> ordering)
		{
			IQueryable<DomainModel.Chat.PrivateMessage> query = _context.PrivateMessages.AsQueryable();
			if (filters != null)
			{
				// Each filter adds another Where, so filters combine as a logical AND; a null or
				// empty collection leaves the query unfiltered.
				query = filters.Aggregate(
						query,
						(current, filter) => current.Where(filter.Filter));
			}
			// Include eager-loads each message's Sender in the same query before the ordering is
			// applied.
			return ordering.Order(query.Include(x => x.Sender));
		}

	}
}
