/*
 * Domain event raised by CategoryRepository.Delete, carrying the removed category's id and the
 * origin taken from IOriginContext.
 */
using System;
using Tallarel.BusinessView.Domain.Model.EventBus;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.Categories.DomainEvents
{
	public class CategoryRemoved : IDomainEvent
	{
		public CategoryRemoved(Origin origin, Guid categoryId)
		{
			Origin = origin;
			CategoryId = categoryId;
		}

		public Guid CategoryId { get; set; }

		public Origin Origin { get; set; }
	}
}
