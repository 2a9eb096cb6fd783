/*
 * Turns a NewCategory request into an unsaved Category domain object, resolving the optional form,
 * folder and label ids and the visibility group ids through the injected repositories. Order is
 * taken from the combined category/folder service for the chosen folder, and group lists are
 * accepted only when the matching visibility flag is on. Lookup failures for labels and user
 * groups surface as ArgumentException<Category> rather than not-found errors.
 */
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.nVision.Web.Exceptions;
using System;
using System.Linq;
using NotFoundException = Tallarel.nVision.Web.Exceptions.NotFoundException<Tallarel.Helpdesk.DomainModel.Label>;
using NotFoundExceptionUserGroup = Tallarel.nVision.Web.Exceptions.NotFoundException<Tallarel.Helpdesk.DomainModel.Users.UserGroup>;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentException<Tallarel.Helpdesk.DomainModel.Category>;

namespace Tallarel.Helpdesk.RestModelConverters.Categories
{
    internal class NewCategoryConverter : IRestModelConverter<NewCategory, DomainModel.Category>
    {
        private readonly ICategoryFolderCombinedCategoryService _categoryFolderCombinedCategoryService;
        private readonly ICategoryFolderRepository _categoryFolderRepository; 
        private readonly ICustomFieldFormRepository _customFieldFormRepository;
        private readonly ILocalUserGroupRepository _userGroupRepository;
        private readonly ILabelRepository _labelRepository;


        public NewCategoryConverter
        (
            ICustomFieldFormRepository customFieldFormRepository,
            ICategoryFolderCombinedCategoryService categoryFolderCombinedCategoryService,
            ICategoryFolderRepository categoryFolderRepository,
            ILocalUserGroupRepository userGroupRepository,
            ILabelRepository labelRepository
        )
        {
            _customFieldFormRepository = customFieldFormRepository;
            _categoryFolderCombinedCategoryService = categoryFolderCombinedCategoryService;
            _categoryFolderRepository = categoryFolderRepository;
            _userGroupRepository = userGroupRepository;
            _labelRepository = labelRepository;
        }

        public DomainModel.Category Convert(NewCategory newCategory)
        {
            try
            {
                // Each optional id is looked up only when present; a missing id leaves the
                // reference null, and the folder, possibly null, is also what the free order is
                // computed for.
                var customFieldForm = newCategory.CustomFieldFormId.HasValue ? _customFieldFormRepository.Get(newCategory.CustomFieldFormId.Value) : null;
                var folder = newCategory.FolderId.HasValue ? _categoryFolderRepository.Get(newCategory.FolderId.Value) : null;
                var label = newCategory.LabelId.HasValue ? _labelRepository.Get(newCategory.LabelId.Value) : null; 

                var category = new DomainModel.Category(newCategory.Name, null, false, label, customFieldForm, folder, newCategory.RestrictedVisibilityForTickets, newCategory.RestrictedVisibilityForArticles)
                {
                    Order = _categoryFolderCombinedCategoryService.GetMaxOrderFree(folder),
                    Description = newCategory.Description,
                };  
                // ApprovalTemplateId is copied only when sent, so a null in the request leaves
                // whatever value the Category constructor set.
                if (newCategory.ApprovalTemplateId != null)
                {
                    category.ApprovalTemplateId = newCategory.ApprovalTemplateId;
                }
                if (newCategory.RestrictedVisibilityForTickets)
                {
                    // Ids are deduplicated before lookup, so [3, 3, 5] costs two repository calls
                    // and yields two groups; a null list leaves the ticket groups unassigned while
                    // the category stays restricted.
                    if(newCategory.TicketCategoryVisibleForGroupIds != null)
                        category.TicketCategoryVisibleForGroups = newCategory.TicketCategoryVisibleForGroupIds.Distinct().Select(id => _userGroupRepository.Get(id)).ToArray();
                }
                else
                {
                    // An empty array is accepted here; only a non-empty list on an unrestricted
                    // category is rejected, and this happens before the article checks run.
                    if (newCategory.TicketCategoryVisibleForGroupIds != null && newCategory.TicketCategoryVisibleForGroupIds.Length > 0)
                        throw new ArgumentException("List of groups can be set to a category with restricted visibility");
                }
                if (newCategory.RestrictedVisibilityForArticles)
                {
                    // Same rule as for tickets: distinct ids are resolved to groups, and null
                    // leaves them unassigned.
                    if(newCategory.ArticleCategoryVisibleForGroupIds != null)
                        category.ArticleCategoryVisibleForGroups = newCategory.ArticleCategoryVisibleForGroupIds.Distinct().Select(id => _userGroupRepository.Get(id)).ToArray();
                }
                else
                {
                    if (newCategory.ArticleCategoryVisibleForGroupIds != null && newCategory.ArticleCategoryVisibleForGroupIds.Length > 0)
                        throw new ArgumentException("List of groups can be set to a category with restricted visibility");
                }
                return category;
            }
            catch (NotFoundException ex)
            {
                // Only label and user-group not-found exceptions are translated, keeping the
                // message; other exceptions from the lookups pass through unchanged.
                throw new ArgumentException(ex.Message);
            }
            catch (NotFoundExceptionUserGroup ex)
            {
                throw new ArgumentException(ex.Message);
            }
        }
    }
}
