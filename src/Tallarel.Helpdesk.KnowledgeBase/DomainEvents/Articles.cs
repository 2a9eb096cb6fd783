/*
 * Three event types announce that an article was added, updated or deleted. Each carries the
 * article's Guid and an OriginSnapshot, both fixed at construction. Every class implements both
 * the HelpDesk and the Core IDomainEvent interfaces, so one instance meets both event contracts.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Articles;

namespace Tallarel.Helpdesk.KnowledgeBase.DomainEvents
{
	public class ArticleAdded : Tallarel.HelpDesk.Domain.Model.EventBus.IDomainEvent, Tallarel.Core.Domain.Model.EventBus.IDomainEvent
	{
		public ArticleAdded(Guid id, OriginSnapshot origin)
		{
			Id = id;
			Origin = origin;
		}

		/// <summary>
		/// Only the constructor sets these properties, and the same holds in all three classes.
		/// </summary>
		public Guid Id { get; private set; }
		public OriginSnapshot Origin { get; private set; }
	}

	public class ArticleUpdated : Tallarel.HelpDesk.Domain.Model.EventBus.IDomainEvent, Tallarel.Core.Domain.Model.EventBus.IDomainEvent
	{
		public ArticleUpdated(Guid id, OriginSnapshot origin)
		{
			Id = id;
			Origin = origin;
		}

		public Guid Id { get; private set; }
		public OriginSnapshot Origin { get; private set; }
	}

	public class ArticleDeleted : Tallarel.HelpDesk.Domain.Model.EventBus.IDomainEvent, Tallarel.Core.Domain.Model.EventBus.IDomainEvent
	{
		public ArticleDeleted(Guid id, OriginSnapshot origin)
		{
			Id = id;
			Origin = origin;
		}

		public Guid Id { get; private set; }
		public OriginSnapshot Origin { get; private set; }
	}
}
