/*
 * Exposes the categories REST routes: paging through all categories, reading one, creating,
 * updating, deleting, marking one as default, and reporting where a category is used. Read routes
 * only require a signed-in user, while every write route and the usage check require the Admin
 * role. Each route that changes data calls the repository or a service first and then
 * unitOfWork.SaveChanges, so changes are persisted together just before the response is built.
 */
using System;

using Tallarel.Helpdesk.Application.Categories;
using Tallarel.Helpdesk.CategoriesAndPriorities;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.UnitOfWork;

using Nancy;
using Nancy.ModelBinding;
using CategoryUsage = Tallarel.Helpdesk.Application.Categories.CategoryUsage;

namespace Tallarel.Helpdesk.RestApi.Modules {
    public class CategoryModule : NancyModule {
        public CategoryModule(
            ICategoryRepository categoryRepository,
            ICategoryRemovalService categoryRemovalService,
            ICategoryUsagesService categoryUsagesService,
            IPresenterFacade presenter,
            IUnitOfWork unitOfWork)
            : base("categories") {
            // Offset and limit come from the query string, and PaginationResult cuts the page from
            // the full repository query; the Category entities are serialized directly, without
            // the presenter.
            Get["/"] = _ => {
                this.RequireAuthentication();

                var collectionQueryParams = this.Bind<GetCollectionQueryParams>();
                var categories = new PaginationResult<Category>(
                    categoryRepository.GetAll(),
                    collectionQueryParams.Offset,
                    collectionQueryParams.Limit);

                return Response.AsJson(categories);
            };

            Get["/{id}"] = _ => {
                this.RequireAuthentication();

                // Bind fills Id from the {id} route segment.
                var requestModel = this.Bind<GetItem<Guid>>();

                Category category = categoryRepository.Get(requestModel.Id);
                return Response.AsJson(category);
            };

            Post["/"] = _ => {
                this.RequireUserRole(UserRole.Admin);

                // The request body is bound straight into a new Category entity.
                var category = this.Bind<Category>();
                categoryRepository.Add(category);
                unitOfWork.SaveChanges();
                // category.Id is read after SaveChanges, so the 201 body carries whatever Id the
                // entity holds once saved, and only that Id.
                return Response.AsJson(new Id<Guid>(category.Id)).WithStatusCode(HttpStatusCode.Created);
            };

            Put["/{id}"] = _ => {
                this.RequireUserRole(UserRole.Admin);
                // CategoryUpdater is bound from the route id and the body together, and the
                // repository applies it to the stored category.
                var requestModel = this.Bind<CategoryUpdater>();
                categoryRepository.Update(requestModel);
                unitOfWork.SaveChanges();
                return HttpStatusCode.NoContent;
            };

            Delete["/{id}"] = _ => {
                this.RequireUserRole(UserRole.Admin);
                var requestModel = this.Bind<GetItem<Guid>>();
                // Deletion goes through the removal service rather than the repository.
                categoryRemovalService.RemoveCategory(requestModel.Id);
                unitOfWork.SaveChanges();
                return HttpStatusCode.NoContent;
            };

            Post["/{id}/set-as-default"] = _ => {
                this.RequireUserRole(UserRole.Admin);
                var requestModel = this.Bind<GetItem<Guid>>();
                categoryRepository.SetCategoryAsDefault(requestModel.Id);
                unitOfWork.SaveChanges();
                return HttpStatusCode.NoContent;
            };

            Get["/{id}/usages"] = _ => {
                this.RequireUserRole(UserRole.Admin);
                var requestModel = this.Bind<GetItem<Guid>>();
                // Checking usage changes nothing, so no SaveChanges follows; the CategoryUsage
                // alias at the top selects the application type, which the presenter maps to the
                // Resources type of the same name.
                CategoryUsage categoryUsage = categoryUsagesService.CheckUsage(requestModel.Id);
                return Response.AsJson(presenter.Present<CategoryUsage, Resources.CategoryUsage>(categoryUsage));
            };
        }
    }
}
