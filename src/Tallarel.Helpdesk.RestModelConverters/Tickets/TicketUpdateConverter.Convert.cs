/*
 * Turns a ticket update request into a TicketUpdater. Only the properties whose request field is
 * marked NeedsUpdate are filled; the rest stay unset. The ticket is loaded first, and both the
 * updater's id and the custom field conversion come from it.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModelConverters.Tickets.Extensions;
using Tallarel.Helpdesk.RestModels.Update;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Vision.Web.PropertyUpdater;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.Helpdesk.RestModelConverters.Tickets
{
    internal partial class TicketUpdateConverter
    {
        /// <summary>
        /// Carries over each field the request updates, resolving users, category, priority,
        /// files, custom fields and assets; a comment sent along is the one recorded when the
        /// update closes the ticket.
        /// </summary>
        public TicketUpdater Convert(TicketUpdate restModel)
        {
            var ticket = GetTicket(restModel.Id);
            var updater = new TicketUpdater
            {
                Id = ticket.Id,
                Subject = restModel.Subject,
                RelatedDeviceId = restModel.RelatedDeviceId,
                Status = restModel.Status
            };

            // Inline images follow the description: they are replaced only along with a new
            // description. A null image list then replaces them with none.
            if (restModel.Description.NeedsUpdate)
            {
                updater.Description = _sanitizer.Sanitize(restModel.Description.NewValue);
                updater.Images = (restModel.Images ?? Enumerable.Empty<string>()).Select(id => _fileRepository.Get(ParseId<File>(id))).ToList();
            }

            // A null new value removes the assignee.
            if (restModel.AssigneeId.NeedsUpdate)
                updater.Assignee = restModel.AssigneeId.NewValue.HasValue ? _userService.Get(restModel.AssigneeId.NewValue.Value) : null;

            if (restModel.RequesterId.NeedsUpdate)
                updater.Requester = _userService.Get(restModel.RequesterId.NewValue);

            if (restModel.CategoryId.NeedsUpdate)
                updater.Category = _categoryRepository.Get(ParseId<Category>(restModel.CategoryId.NewValue));

            if (restModel.PriorityId.NeedsUpdate)
                updater.Priority = _priorityRepository.Get(ParseId<Priority>(restModel.PriorityId.NewValue));

            if (restModel.WorkingTime.NeedsUpdate)
                updater.WorkingTime = (int)restModel.WorkingTime.NewValue;

            if (restModel.CustomFields.NeedsUpdate)
                updater.CustomFields = restModel.CustomFields.NewValue.ToTicketValues(ticket, _customFieldRepository).ToArray();

            // A null asset list becomes an empty array, so the update sets no assets rather than
            // being skipped.
            if (restModel.FixedAssetIds.NeedsUpdate)
                updater.FixedAssets = GetAssets(restModel.FixedAssetIds.NewValue ?? new int[0], restModel.Id);

            // Both checks are needed: the comment must be marked for update and not be null, or no
            // closing comment is set.
            if (restModel.Comment.NeedsUpdate && restModel.Comment.NewValue != null)
            {
                // The comment's Id is overwritten with the ticket id, so the comment converter
                // receives this ticket's id whatever id the comment carried.
                restModel.Comment.NewValue.Id = restModel.Id;
                updater.CommentOnTicketClosed = _commentModelConverter.Convert(restModel.Comment.NewValue);
            }

            return updater;
        }

        private static Guid ParseId<T>(string id)
        {
            // A malformed id throws ArgumentException<T>, whose message names T, for example
            // "Category identifier is invalid 'abc'".
            Require.IsTrue<ArgumentException<T>>(Guid.TryParse(id, out var guid),
                () => new ArgumentException<T>($"{typeof(T).Name} identifier is invalid '{id}'"));
            return guid;
        }
    }
}
