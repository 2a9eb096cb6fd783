/*
 * Builds a new Ticket from either an end user's request or an agent's request. Each path picks its
 * users, category, priority and related device in its own way. CompleteTicket then adds what both
 * share: files, the custom fields of the category's form, related assets and approvers. Ids are
 * checked as GUIDs with Require, which throws an ArgumentException naming the domain type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;
using File = Tallarel.Helpdesk.DomainModel.Files.File;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets
{
    internal partial class NewTicketConverter
    {
        /// <summary>
        /// An end user is creator and requester of the ticket, in a category visible to them, with
        /// the default priority; the device whose nVision agent sent the request becomes the
        /// related device.
        /// </summary>
        private Ticket CreateTicketAsEndUser(NewTicketByEndUser newTicket)
        {
            var user = _originContext.CurrentUser();
            var category = GetCategory(newTicket.CategoryId);
            // The category must be visible to this user for tickets; otherwise the request fails
            // with ExceptionType.Undefined.
            Require.IsTrue(_categoryVisibilityService.IsVisibleForTickets(category.Id, user.Id),
                () => new ArgumentException<Category>($"Category {category.Id} can't be used by the user", ExceptionType.Undefined));

            // The current user is passed twice, as creator and as requester.
            var ticket = new Ticket(user, user, newTicket.Subject, newTicket.Description, category, _priorityRepository.Default);
            // An absent or malformed agent id is ignored, and the ticket simply gets no related
            // device. When it parses, the first device that has that agent id and is not deleted
            // is used, or null if none matches.
            if (Guid.TryParse(newTicket.AgentId, out var agentId))
            {
                ticket.RelatedDevice = _deviceRepository.GetAll().FirstOrDefault(d => d.AgentId == agentId && !d.Deleted);
            }

            return CompleteTicket(newTicket, ticket, category, newTicket.FixedAssetIds, newTicket.Approvers);
        }

        /// <summary>
        /// An agent or admin names the requester and may set the priority (else the default), the
        /// assignee and the related device.
        /// </summary>
        private Ticket CreateTicketAsAgent(NewTicketByAgent newTicket)
        {
            var category = GetCategory(newTicket.CategoryId);
            // An empty priority id means the default priority; a non-empty one must be a valid
            // GUID.
            Priority priority = _priorityRepository.Default;
            if (!string.IsNullOrEmpty(newTicket.PriorityId))
            {
                Require.IsTrue<ArgumentException<Priority>>(Guid.TryParse(newTicket.PriorityId, out var priorityId),
                    () => new ArgumentException<Priority>($"Priority identifier is invalid '{newTicket.PriorityId}'"));
                priority = _priorityRepository.Get(priorityId);
            }

            // The caller is the creator; the requester and the optional assignee come from the
            // user service by id.
            var ticket = new Ticket(
                _originContext.CurrentUser(),
                _userService.Get(newTicket.RequesterId),
                newTicket.Subject,
                newTicket.Description,
                category,
                priority,
                newTicket.AssigneeId.HasValue ? _userService.Get(newTicket.AssigneeId.Value) : null);
            // A related device is set only when the request sends its id.
            if (newTicket.RelatedDeviceId.HasValue)
            {
                ticket.RelatedDevice = _deviceRepository.Get(newTicket.RelatedDeviceId.Value);
            }

            return CompleteTicket(newTicket, ticket, category, newTicket.FixedAssetIds, newTicket.Approvers);
        }

        private Category GetCategory(string categoryId)
        {
            // An empty id fails with its own ArgumentNullException before the GUID check.
            Require.NotEmpty(categoryId,
                () => new ArgumentNullException<Category>("CategoryId cannot be empty", ExceptionType.Undefined));
            Require.IsTrue<ArgumentException<Category>>(Guid.TryParse(categoryId, out var id),
                () => new ArgumentException<Category>($"Category identifier is invalid '{categoryId}'"));
            return _categoryRepository.Get(id);
        }

        /// <summary>
        /// What both kinds of request share: uploaded attachments and images, the custom fields of
        /// the category's form, related assets as the form allows them, and the approval path.
        /// </summary>
        private Ticket CompleteTicket(NewTicket newTicket, Ticket ticket, Category category,
            IEnumerable<int> fixedAssetIds, IEnumerable<NewTicketApproverChosen> approvers)
        {
            ticket.AddAttachments(GetFiles(newTicket.Attachments));
            ticket.AddImages(GetFiles(newTicket.Images));
            AddTicketCustomFields(newTicket.CustomFields, category.CustomFieldForm, ticket);

            var assetIds = fixedAssetIds?.ToList();
            // A category without a custom field form is treated as not showing related assets.
            var mode = category.CustomFieldForm?.RelatedAssetsOnNewTicketForm ?? RelatedAssetsOnNewTicketFormMode.DoNotDisplayRelatedAssets;
            // GetAssets resolves the ids under that mode, and AddTicketAssets receives both the
            // requested ids and the result.
            AddTicketAssets(assetIds, GetAssets(assetIds, mode), ticket);

            // A null approver list is passed on as null.
            ProcessApprovers(approvers?.ToList(), ticket, category);
            return ticket;
        }

        private List<File> GetFiles(IEnumerable<string> ids)
        {
            // A null id list adds no files. Every id is checked and looked up at once through
            // ToList, so one bad id fails the whole request.
            return (ids ?? Enumerable.Empty<string>()).Select(id =>
            {
                Require.IsTrue<ArgumentException<File>>(Guid.TryParse(id, out var fileId),
                    () => new ArgumentException<File>($"File identifier is invalid '{id}'"));
                return _fileRepository.Get(fileId);
            }).ToList();
        }
    }
}
