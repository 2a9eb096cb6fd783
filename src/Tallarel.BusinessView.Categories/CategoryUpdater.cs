/*
 * Carries a category's id and an optional name change into CategoriesService.Update, which looks
 * the category up by Id.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel.Categories;
using System;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.BusinessView.Categories
{
	public class CategoryUpdater : IEntityUpdater<Guid, Category>
	{
		public Guid Id { get; set; }

		public PropertyUpdater<string> Name { get; set; }
	}
}
