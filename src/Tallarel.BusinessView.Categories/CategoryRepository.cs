/*
 * Keeps categories in the ICategoriesContext Categories set and raises a CategoryRemoved event on
 * deletion, stamped with the current origin from IOriginContext. GetAll hands out the set itself
 * as a query, so callers can add Include or Where before it runs. Get returns null when no
 * category has the id.
 */
using System;
using System.Data.Entity.Migrations;
using System.Linq;
using Tallarel.BusinessView.Categories.DomainEvents;
using Tallarel.BusinessView.DomainModel.Categories;
using Tallarel.BusinessView.Domain;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.Categories
{
	public class CategoryRepository : ICategoryRepository
	{
		private readonly ICategoriesContext _categoriesContext;
		private readonly IEventBus _eventBus;
		private readonly IOriginContext _originContext;

		public CategoryRepository(ICategoriesContext categoriesContext, IEventBus eventBus, IOriginContext originContext)
		{
			_originContext = originContext;
			_eventBus = eventBus;
			_categoriesContext = categoriesContext;
		}

		public void Add(Category newEntity)
		{
			// A second uniqueness guard on exact Name, independent of the service's checks.
			Require.IsFalse<ArgumentException<Category>>(_categoriesContext.Categories.Any(category => category.Name == newEntity.Name), () => new ArgumentException<Category>("Name must be unique"));
			_categoriesContext.Categories.Add(newEntity);
		}

		public Guid AddOrUpdate(Category entity)
		{
			if (_categoriesContext.Categories.Any(x => x.Id == entity.Id))
			{
				for (int i = 1; i < int.MaxValue; i++)
				{
					entity.Name = $"{entity.Name}_{i}";

					if (!_categoriesContext.Categories.Any(x => x.Name == entity.Name))
					{
						break;
					}
				}
			}

			// A stored row with the same id takes the entity's values; otherwise the entity is added.
			_categoriesContext.Categories.AddOrUpdate(entity);
			return entity.Id;
		}

		public void Delete(Guid pkey)
		{
			// Remove marks the entity as deleted in the context; the event follows at once and
			// carries only the id.
			_categoriesContext.Categories.Remove(Get(pkey));

			_eventBus.Trigger(new CategoryRemoved(_originContext.Origin, pkey));
		}

		public Category Get(Guid pkey)
		{
			// SingleOrDefault also throws if two rows share the id.
			return _categoriesContext.Categories.SingleOrDefault(category => category.Id == pkey);
		}

		public IQueryable<Category> GetAll()
		{
			return _categoriesContext.Categories;
		}

		public bool TryGet(Guid id, out Category category)
		{
			category = Get(id);
			if (category == null)
				throw new NotFoundException<Category>(id);

			return true;
		}
	}
}
