/*
 * Turns a REST category update into a CategoryUpdater that carries only the requested changes.
 * Each id in the request is resolved into a domain object through the injected repositories and
 * services. Convert is the single entry point: it checks each field's update marker or null state
 * in turn, copies or looks up values onto one updater object, and returns it. Lookups run only for
 * fields being changed, and a folder move also asks the folder service for a new order.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.CategoryFolders;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.Vision.Web.PropertyUpdater;
using NotFoundException = Tallarel.nVision.Web.Exceptions.NotFoundException<Tallarel.Helpdesk.DomainModel.Label>;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentException<Tallarel.Helpdesk.RestModels.Resources.Categories.Category>;
using Tallarel.Helpdesk.Users.Groups;

namespace Tallarel.Helpdesk.RestModelConverters.Categories
{
    internal class CategoryUpdateConverter : IRestModelConverter<CategoryUpdate, CategoryUpdater>
    {
        private readonly ICategoryFolderCombinedCategoryService _categoryFolderCombinedCategoryService;
        private readonly IApprovalContext _approvalContext;
        private readonly ICategoryFolderRepository _categoryFolderRepository;
        private readonly ICustomFieldFormRepository _customFieldFormRepository;
        private readonly ILabelRepository _labelRepository;
        private readonly ILocalUserGroupRepository _userGroupRepository;


        public CategoryUpdateConverter
        (
            ILabelRepository labelRepository,
            ICustomFieldFormRepository customFieldFormRepository,
            ICategoryFolderRepository categoryFolderRepository,
            ICategoryFolderCombinedCategoryService categoryFolderCombinedCategoryService,
            IApprovalContext approvalContext,
            ILocalUserGroupRepository userGroupRepository
        )
        {
            _labelRepository = labelRepository;
            _customFieldFormRepository = customFieldFormRepository;
            _categoryFolderRepository = categoryFolderRepository;
            _categoryFolderCombinedCategoryService = categoryFolderCombinedCategoryService;
            _approvalContext = approvalContext;
            _userGroupRepository = userGroupRepository;
        }

        /// <summary>
        /// Builds a partial change set: only fields marked for update, or non-null visibility
        /// fields, are set. A missing label is reported as an argument error.
        /// </summary>
        public CategoryUpdater Convert(CategoryUpdate update)
        {
            try
            {
                // The id is always set and must be a valid GUID string. Otherwise Guid's
                // constructor throws FormatException, and that exception passes through the catch
                // below unchanged.
                var categoryUpdater = new CategoryUpdater
                {
                    Id = new Guid(update.Id)
                };

                if (update.Name.NeedsUpdate)
                {
                    categoryUpdater.Name = update.Name;
                }

                if (update.Description.NeedsUpdate)
                {
                    categoryUpdater.Description = update.Description;
                }

                if (update.LabelId.NeedsUpdate)
                {
                    // An empty or null label id clears the label; anything else must parse as a
                    // GUID.
                    if (string.IsNullOrEmpty(update.LabelId.NewValue))
                    {
                        categoryUpdater.Label = (Label)null;
                    }
                    else if (Guid.TryParse(update.LabelId, out var labelId))
                    {
                        categoryUpdater.Label = _labelRepository.Get(labelId);
                    }
                    else
                    {
                        throw new ArgumentException("Invalid LabelId");
                    }
                }

                if (update.CustomFieldFormId.NeedsUpdate)
                {
                    // A null form id clears the form. Otherwise the form is fetched with the
                    // nullable id's underlying value, so the lookup runs only when a non-null id
                    // was sent.
                    categoryUpdater.CustomFieldForm = update.CustomFieldFormId.NewValue == null ? null : _customFieldFormRepository.Get(update.CustomFieldFormId.NewValue.Value);
                }

                // Moving to another folder, or to the root when null, also places the category at
                // the first free order there.
                if (update.FolderId.NeedsUpdate)
                {
                    DomainModel.CategoryFolder.CategoryFolder folder = update.FolderId.NewValue == null ? null : _categoryFolderRepository.Get(update.FolderId.NewValue.Value);
                    categoryUpdater.CategoryFolder = folder;
                    // Order is recalculated on every folder change, including a move to the root
                    // with a null folder. A request therefore can't move a category without also
                    // resetting its position. GetMaxOrderFree receives the same folder object that
                    // was just stored.
                    categoryUpdater.Order = _categoryFolderCombinedCategoryService.GetMaxOrderFree(folder);
                }
                if (update.ApprovalTemplateId.NeedsUpdate)
                {
                    // Blocks on the asynchronous template lookup; a null id clears the template.
                    categoryUpdater.ApprovalTemplate = update.ApprovalTemplateId.NewValue == null ? null : _approvalContext.GetApprovalTemplate(update.ApprovalTemplateId.NewValue.Value).Result;
                }
                
                // A null flag leaves the restriction unchanged, while true or false is copied as
                // given, so sending false explicitly lifts the restriction.
                if (update.RestrictedVisibilityForTickets != null)
                {
                    categoryUpdater.RestrictedVisibilityForTickets = update.RestrictedVisibilityForTickets.Value;
                }
                // A null group list leaves the groups unchanged, while an empty list clears them;
                // duplicate ids are removed before loading. Unlike creation, groups are accepted
                // whatever the restriction flag is.
                if (update.TicketCategoryVisibleForGroupIds != null)
                {
                    if (update.TicketCategoryVisibleForGroupIds.Length == 0)
                    {
                        categoryUpdater.TicketCategoryVisibleForGroups = null;
                    }
                    else
                    {
                        // Distinct runs before the lookups, so ids [a, b, a] load groups a and b
                        // once each and store a two-element array. ToArray forces every lookup to
                        // run here, inside the try block, rather than later when the groups are
                        // read.
                        categoryUpdater.TicketCategoryVisibleForGroups = update.TicketCategoryVisibleForGroupIds.Distinct().Select(id =>_userGroupRepository.Get(id)).ToArray();
                    }
                }

                if (update.RestrictedVisibilityForArticles != null)
                {
                    categoryUpdater.RestrictedVisibilityForArticles = update.RestrictedVisibilityForArticles.Value;
                }
                // Same rules as the ticket groups: null keeps them, empty clears them, and ids are
                // deduplicated.
                if (update.ArticleCategoryVisibleForGroupIds != null)
                {
                    if (update.ArticleCategoryVisibleForGroupIds.Length == 0)
                    {
                        categoryUpdater.ArticleCategoryVisibleForGroups = null;
                    }
                    else
                    {
                        // As with the ticket groups, ToArray runs the lookups immediately, so any
                        // not-found error from the repository is raised inside the try block.
                        categoryUpdater.ArticleCategoryVisibleForGroups = update.ArticleCategoryVisibleForGroupIds.Distinct().Select(id => _userGroupRepository.Get(id)).ToArray();
                    }
                }

                return categoryUpdater;
            }
            catch (NotFoundException ex)
            {
                // Only the label not-found exception type is caught. The new argument exception
                // keeps its message but not the original exception. Any other exception leaves
                // Convert as it was thrown.
                throw new ArgumentException(ex.Message);
            }
        }
    }
}
