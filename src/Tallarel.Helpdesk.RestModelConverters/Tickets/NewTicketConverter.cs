/*
 * Turns a NewTicket REST model into a Ticket domain object, choosing the creation path from the
 * model's runtime type and the current user's role. Convert sanitizes the description first, then
 * sends anonymous submissions through CreateTicketAnonymously and the rest to
 * CreateTicketAsEndUser or CreateTicketAsAgent. The helpers below check a category for anonymous
 * use, attach custom field values, fill the approval path from a category template, and resolve
 * and order related fixed assets. Validation failures are reported by throwing, not through return
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestModelConverters.Tickets.Extensions;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Categories;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets
{
    /// <summary>
    /// Represents converter from <see cref="NewTicket"/> to <see cref="Ticket"/>
    /// </summary>
    internal partial class NewTicketConverter :
        IRestModelConverter<NewTicket, Ticket>
    {
        /// <summary>
        ///<see cref="ICategoryRepository"/>
        /// </summary>
        private readonly ICategoryRepository _categoryRepository;

        /// <summary>
        ///<see cref="IOriginContext"/>
        /// </summary>
        private readonly IOriginContext _originContext;

        /// <summary>
        /// Device repository <see cref="IDeviceRepository"/>
        /// </summary>
        private readonly IDeviceRepository _deviceRepository;

        /// <summary>
        /// Provides access to a <see cref="Tallarel.Helpdesk.DomainModel.Files.File"/>
        /// </summary>
        private readonly IFileRepository _fileRepository;

        /// <summary>
        /// Provides access to a <see cref="Tallarel.Helpdesk.DomainModel.Priority"/>
        /// </summary>
        private readonly IPriorityRepository _priorityRepository;

        /// <summary>
        /// Provides access to a <see cref="User"/>
        /// </summary>
        private readonly IUserService _userService;

        private readonly ICategoryVisibilityService _categoryVisibilityService;

        /// <summary>
        /// Queried in GetAssets through a FixedAssetSpecification built from the current user.
        /// </summary>
        private readonly IFixedAssetRepository _fixedAssetRepository;
        /// <summary>
        /// Fills a ticket's approval path from a category's approval template in ProcessApprovers.
        /// </summary>
        private readonly ITicketApprovalService _ticketApprovalService;

        /// <summary>
        /// Applied to the description at the start of Convert, before any creation path reads it.
        /// </summary>
        private readonly IWithFormattingSanitizer _sanitizer;

        /// <summary>
        /// <see cref="NewTicketConverter"/>
        /// </summary>
        public NewTicketConverter(
            IOriginContext originContext,
            ICategoryRepository categoryRepository,
            IPriorityRepository priorityRepository,
            IFileRepository fileRepository,
            IDeviceRepository deviceRepository,
            IUserService userService,
            ICategoryVisibilityService categoryVisibilityService,
            IFixedAssetRepository fixedAssetRepository,
            ITicketApprovalService ticketApprovalService,
            IWithFormattingSanitizer sanitizer)
        {
            _originContext = originContext;
            _categoryRepository = categoryRepository;
            _priorityRepository = priorityRepository;
            _fileRepository = fileRepository;
            _deviceRepository = deviceRepository;
            _userService = userService;
            _categoryVisibilityService = categoryVisibilityService;
            _fixedAssetRepository = fixedAssetRepository;
            _ticketApprovalService = ticketApprovalService;
            _sanitizer = sanitizer;
        }

        /// <summary>
        /// Converts rest model to domain model
        /// </summary>
        /// <param name="newTicket">Rest model <see cref="NewTicket"/> to convert</param>
        /// <returns>Converted domain model <see cref="Ticket"/></returns>
        public Ticket Convert(NewTicket newTicket)
        {
            // Sanitizing before the type check gives every path the cleaned description, so the
            // emptiness check in AddTicketCustomFields sees the cleaned value.
            newTicket.Description = _sanitizer.Sanitize(newTicket.Description);

            // Anonymous models are routed by runtime type alone, before the current user's role is
            // read.
            if (newTicket is NewTicketByAnonymousUser model)
            {
                return CreateTicketAnonymously(model);
            }

            // Only EndUser, Agent and Admin roles can create tickets here; any other role
            // throws ArgumentOutOfRangeException.
            return _originContext.CurrentUser().UserRoleHd switch
            {
                UserRoleHd.EndUser => CreateTicketAsEndUser(newTicket as NewTicketByEndUser),
                UserRoleHd.Agent or UserRoleHd.Admin => CreateTicketAsAgent(newTicket as NewTicketByAgent),
                _ => throw new ArgumentOutOfRangeException(),
            };
        }

        /// <summary>
        /// With an approval template on the category, the chosen approvers go to FillTicket as
        /// (order, userId) pairs, and a null list passes null rather than an empty array. Without a
        /// template, any chosen approver is rejected, while a null or empty list is accepted and
        /// nothing is added.
        /// </summary>
        private void ProcessApprovers(
            List<NewTicketApproverChosen> approvers,
            Ticket ticket,
            Category category)
        {
            if (category.ApprovalTemplate is not null)
            {
                _ticketApprovalService.FillTicket(
                    ticket,
                    category.ApprovalTemplate,
                    approvers?.Select(a => (order: a.PositionOrder, userId: a.UserId)).ToArray());
            }
            else if (approvers is not null && approvers.Any())
            {
                throw new ArgumentException<TicketApprovalPathPosition>(
                    "The specified approving user cannot be set in the creating ticket.",
                    ExceptionType.Undefined);
            }
        }

        private Ticket CreateTicketAnonymously(NewTicketByAnonymousUser newTicket)
        {
            // Rejects a missing category id before the Guid parse below. A non-empty string that
            // is not a valid Guid makes new Guid throw FormatException, which the catch here does
            // not translate.
            Require.NotEmpty(newTicket.CategoryId,
                () => new ArgumentNullException<Category>("CategoryId cannot be empty",
                    ExceptionType.Undefined));
            // A non-empty attachments list or a non-empty images list rejects the ticket, while
            // null and empty lists both pass.
            if (newTicket.Attachments?.Any() is true || newTicket.Images?.Any() is true)
            {
                throw new ArgumentException<NewTicketByAnonymousUser>(
                    "Attachments are not allowed for anonymous ticket",
                    ExceptionType.Undefined);
            }

            try
            {
                // An unknown category surfaces as NotFoundException<Category>, which the catch
                // turns into ArgumentException<Category> with the same message. Exceptions from
                // the category check and the custom field step pass through unchanged.
                var category = _categoryRepository.Get(new Guid(newTicket.CategoryId));
                ValidateCategoryForAnonymousTicket(category);

                // Priority comes from the repository default, not from the model. Custom fields
                // are added after construction because their values are built against this ticket.
                var ticket = new Ticket(
                    null,
                    null,
                    newTicket.Subject,
                    newTicket.Description,
                    category,
                    _priorityRepository.Default,
                    null,
                    null
                );

                AddTicketCustomFields(newTicket.CustomFields, category.CustomFieldForm, ticket);

                return ticket;
            }
            catch (NotFoundException<Category> exception)
            {
                throw new ArgumentException<Category>(exception.Message, ExceptionType.Undefined);
            }
        }

        /// <summary>
        /// A category passes if it allows anonymous tickets itself, or if no non-deleted category
        /// allows them and this one is the default. For example, with no category flagged,
        /// anonymous tickets go only to the default category. Once any live category is flagged,
        /// the default category is refused unless it is flagged too.
        /// </summary>
        private void ValidateCategoryForAnonymousTicket(Category category)
        {
            //anonymous allowed in current category
            if (category.AvailableForAnonymousTicket)
            {
                return;
            }

            //anonymous allowed in no category and current category is default
            if (!_categoryRepository.GetAll().Any(c => !c.Deleted && c.AvailableForAnonymousTicket)
                && category.Default)
            {
                return;
            }

            throw new ArgumentException<NewTicketByAnonymousUser>(
                $"Category {category.Id} can't be used for anonymous ticket",
                ExceptionType.Undefined);
        }

        private void AddTicketCustomFields(
            TicketCustomFieldsModel ticketCustomFieldsModel,
            DomainModel.CustomFieldForms.CustomFieldForm customFieldForm,
            Ticket ticket)
        {
            // A category without a custom field form skips both the description check and the
            // custom field values.
            if (customFieldForm is null)
            {
                return;
            }

            // The description is mandatory unless the form hides it, and an empty one fails with
            // ExceptionType.TicketDescriptionEmpty.
            if (!customFieldForm.DescriptionHidden)
            {
                Require.NotEmpty(ticket.Description,
                    () => new ArgumentNullException<Ticket>("ticket description is null or empty",
                        ExceptionType.TicketDescriptionEmpty));
            }

            // ToTicketValues maps the submitted values onto the form's fields for this ticket.
            // Each result is appended, so fields already on the ticket are kept.
            foreach (var ticketCustomField in ticketCustomFieldsModel.ToTicketValues(ticket, customFieldForm))
            {
                ticket.TicketCustomFields.Add(ticketCustomField);
            }
        }

        /// <summary>
        /// The category's mode sets the rules. DoNotDisplayRelatedAssets forbids ids and returns an
        /// empty array, RequireAddingRelatedAsset demands at least one, and any other mode allows
        /// zero or more.
        /// </summary>
        private FixedAsset[] GetAssets(IList<int> fixedAssetIds, RelatedAssetsOnNewTicketFormMode mode)
        {
            var noIds = fixedAssetIds == null || fixedAssetIds.Count == 0;
            switch (mode)
            {
                case RelatedAssetsOnNewTicketFormMode.DoNotDisplayRelatedAssets:
                    if (!noIds)
                        throw new System.ArgumentException("Related assets cannot be set for this category");

                    return Array.Empty<FixedAsset>();

                case RelatedAssetsOnNewTicketFormMode.RequireAddingRelatedAsset:
                    if (noIds)
                        throw new System.ArgumentException("At least one related asset must be set for this category");
                    break;
            }

            if (noIds)
                return Array.Empty<FixedAsset>();

            // Ids are de-duplicated for the query, but the count below is compared with the
            // original list. So [5, 5] finds one asset, compares 1 with 2 and throws. Any id that
            // the current user's specification excludes, or that does not exist, also lowers the
            // count and throws.
            var filter = new FixedAssetSpecification(_originContext.CurrentUser())
            {
                FixedAssetIds = fixedAssetIds.Distinct().ToArray(),
            }.AsEnumerableFilters();

            var assets = _fixedAssetRepository.Get(filter).ToArray();

            if (assets.Length != fixedAssetIds.Count)
                throw new System.ArgumentException("User does not have access to assets");

            return assets;
        }

        /// <summary>
        /// Each id, in request order, gets a TicketAsset with a zero-based position, so ids [7, 3]
        /// give asset 7 order 0 and asset 3 order 1. The assets array must hold every id, or First
        /// throws InvalidOperationException. The count check in GetAssets guarantees this when its
        /// result is passed here.
        /// </summary>
        private void AddTicketAssets(IList<int> fixedAssetIds, FixedAsset[] assets, Ticket ticket)
        {
            if (fixedAssetIds == null || fixedAssetIds.Count == 0)
                return;

            short order = 0;
            foreach (var assetId in fixedAssetIds)
            {
                var asset = assets.First(x => x.Id == assetId);
                var ticketAsset = new TicketAsset(ticket, asset, order++);
                ticket.TicketAssets.Add(ticketAsset);
            }
        }
    }
}
