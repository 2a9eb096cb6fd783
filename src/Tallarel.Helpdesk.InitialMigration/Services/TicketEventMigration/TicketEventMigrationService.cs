/*
 * Rebuilds one legacy ticket's history as write-model ticket events and email stamps, taking the
 * ticket's activity log entries as input. ImportTicketEvents inserts a creation event first. It
 * then turns each non-attachment log entry into zero or more events, in log ID order, and makes
 * standalone comments for attachments no comment absorbed. After that it adds a migrated event and
 * email stamps that all point to that migrated event. Entry payloads are decoded by a shared
 * parser. File-to-event links accumulate in one AttachmentMappings instance that lives as long as
 * the service and is read through its property after the imports.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.JsonParse.TicketActivityLog;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.WriteModel;

namespace Tallarel.Helpdesk.InitialMigration.Services.TicketEventMigration
{
    /// <summary>
    /// One instance can import many tickets in turn; its attachment mappings grow with every
    /// ImportTicketEvents call and are never cleared here.
    /// </summary>
    public class TicketEventMigrationService
    {
        public TicketEventMigrationService(IWriteModelContext writeModelContext, TranslationService translationService)
        {
            _writeModelContext = writeModelContext;
            _translationService = translationService;
            // Created once per service, so mappings from every ticket imported by this instance
            // end up in the same collection.
            _attachmentMappings = new AttachmentMappings();
            _parser = new TicketActivityLogParser();
        }

        /// <summary>
        /// Returns the live instance, so a caller reading it after a run sees every file-to-event
        /// mapping added by all previous imports.
        /// </summary>
        public AttachmentMappings AttachmentMappings
        {
            get { return _attachmentMappings; }
        }

        /// <summary>
        /// Imports the ticket events for the specified ticket.
        /// </summary>
        /// <param name="currentTicketId">The current ticket identifier.</param>
        /// <param name="hdTicketActivityLogList">The hd ticket activity log list.</param>
        /// <param name="ticketMappings">The ticket mappings.</param>
        /// <param name="userMappings">The user mappings.</param>
        /// <param name="categoryMappings">The category mappings.</param>
        /// <param name="priorityMappings">The priority mappings.</param>
        public void ImportTicketEvents(int currentTicketId,
            ReadOnlyCollection<HdTicketActivityLog> hdTicketActivityLogList,
            TicketMappings ticketMappings,
            UserMappings userMappings,
            CategoryMappings categoryMappings,
            PriorityMappings priorityMappings)
        {
            // The mapped ticket supplies Subject, CreationDate, CreatorUserId and AssigneeId to
            // the rest of this method and to the email stamp recipients.
            var ticket = ticketMappings.MapTicket(currentTicketId);
            _logger.Trace("Importing ticket events for ticket [{0}] \"{1}\".", currentTicketId, ticket.Subject);
            // Attachment additions are left out here because they are folded into comments or
            // imported afterwards; sorting by log ID makes insert order follow the log IDs rather
            // than the timestamps.
            var allTicketEvents = hdTicketActivityLogList
                .Where(a => a.ActivityLogType != HdTicketActivityLogTypeEnum.AttachmentAddition)
                .OrderBy(a => a.HdTicketActivityLogId)
                .ToList();
            // This list is changed below: comment handling removes the attachments it absorbs, and
            // whatever remains is imported as empty comments after the main loop.
            var listOfAttachments = hdTicketActivityLogList
                .Where(a => a.ActivityLogType == HdTicketActivityLogTypeEnum.AttachmentAddition)
                .ToList();
            #region Create ticket creation event

            _logger.Trace("-- Recreating the ticket created event.");
            // Scans the edit entries so the creation event carries the subject as it was before
            // any edit, not the current one.
            var oldSubject = GetOriginalSubject(hdTicketActivityLogList.ToList(), ticket);
            // Unlike the per-entry factories below, this one takes ticket.CreationDate as it is,
            // without a UTC conversion.
            var creationEventFactory = new TicketEventFactory(ticket,
                                                            userMappings.MapUser(ticket.CreatorUserId),
                                                            ticket.CreationDate);
            var ticketCreatedEvent = creationEventFactory.CreateTicketCreatedEvent(oldSubject);
            // Inserted before every other event of the ticket.
            _writeModelContext.InsertTicketEvent(ticketCreatedEvent);
            #endregion
            foreach (var hdTicketActivityLog in allTicketEvents)
            {
                _logger.Trace("-- Importing ticket event {2} {3}{4} [{0}] \"{1}\".", hdTicketActivityLog.HdTicketActivityLogId, hdTicketActivityLog.ActivityLogType, "asd", "asd", "asd");
                #region Generic ticket event properties
                //Find the user to whom to assing this event to (the one who created it)
                var eventUserId = userMappings.MapUser(hdTicketActivityLog.HdUserId);
                // Every event made by this factory shares this ticket, author and UTC timestamp;
                // the merge and resolve comments below adjust their time afterwards.
                var ticketEventFactory = new TicketEventFactory(ticket, eventUserId,
                                                                hdTicketActivityLog.DateTime.ToUniversalTime());
                #endregion
                #region Creating the ticket event
                //Comment could have multiple embbeded images.
                if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.Comment)
                {
                    var commentText = MigrationHelpers.ParseToHtml(hdTicketActivityLog.Message);
                    var commentCreatedEvent = ticketEventFactory.CreateTicketCommentAddedEvent(commentText);
                    //If there are attachments, they are added next row, need to search for them and add to current event
                    var currentAttachments = listOfAttachments.Where(
                            a =>
                            a.HdUserId == hdTicketActivityLog.HdUserId &&
                            a.DateTime > hdTicketActivityLog.DateTime.AddSeconds(-5) &&
                            a.DateTime < hdTicketActivityLog.DateTime).ToList();
                    // currentAttachments is a separate list, so removing entries from
                    // listOfAttachments inside this loop does not disturb the enumeration.
                    foreach (var attachment in currentAttachments)
                    {
                        var attachmentMessage =
                            _parser.ParseTicketActivityLogMessage<TicketAttachmentAddition>(attachment);
                        // The mapping uses the event Id before the event is inserted, so the
                        // factory must already have assigned it.
                        _attachmentMappings.AddMapping(attachmentMessage.File, commentCreatedEvent.Id);
                        listOfAttachments.Remove(attachment);//Remove it from the list as we've already added it to the current event
                    }

                    _writeModelContext.InsertTicketEvent(commentCreatedEvent);
                    continue;
                }
                #region Status changed
                if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.StatusChange)
                {
                    var statusChange =
                        _parser.ParseTicketActivityLogMessage<TicketStatusChange>(hdTicketActivityLog);
                    // Both statuses go through the same mapping; when two legacy statuses map to
                    // the same target status, no status event is written, but a merge or resolve
                    // note can still follow.
                    var oldStatus = TicketMigrationService.MapStatus(statusChange.OldStatus);
                    var newStatus = TicketMigrationService.MapStatus(statusChange.NewStatus);

                    if (newStatus != oldStatus)
                    {
                        var statusChangedEvent = ticketEventFactory.CreateTicketStatusChangedEvent(newStatus, oldStatus);
                        _writeModelContext.InsertTicketEvent(statusChangedEvent);
                    }

                    // 0 and -1 both mean no merge target. A merge note takes precedence, so the
                    // description of a merged status change is not imported.
                    if (statusChange.MergeToHdTicketId != 0 && statusChange.MergeToHdTicketId != -1)
                    {
                        //Create note on the new ticket
                        var destinationTicket = ticketMappings.MapTicket(statusChange.MergeToHdTicketId);
                        // The translated template receives the legacy merge-target ID as it is,
                        // plus the HTML-encoded subject of the mapped destination ticket.
                        var mergeToTicketMessage = string.Format("<p>{0}</p>", string.Format(
                            _translationService.TargetLanguage.TicketMergedTo,
                            statusChange.MergeToHdTicketId,
                            WebUtility.HtmlEncode(destinationTicket.Subject)));
                        var mergeToTicketComment = ticketEventFactory.CreateTicketCommentAddedEvent(mergeToTicketMessage);

                        //This is to counteract the status change event - historically, nVision added this comment before the status change was registered.
                        //We don't want the import order to be guesswork - make sure the order of the activity logs 
                        //is as expected. Set the comment's creation date to the millisecond before the status event's.
                        //Except don't let it out of bounds with the ticket creation event.
                        mergeToTicketComment.CreationDate = new DateTime[]
                        {
                            mergeToTicketComment.CreationDate.AddMilliseconds(-1), 
                            ticket.CreationDate.AddMilliseconds(1)
                        }.Max();

                        _writeModelContext.InsertTicketEvent(mergeToTicketComment);
                    }
                    else if (!string.IsNullOrWhiteSpace(statusChange.Description))
                    {
                        //Create note on the closed ticket
                        var resolveCommentText = MigrationHelpers.ParseToHtml(statusChange.Description);
                        var resolveTicketComment = ticketEventFactory.CreateTicketCommentAddedEvent(resolveCommentText);

                        //This is to counteract the status change event - historically, nVision added this comment before the status change was registered.
                        //We don't want the import order to be guesswork - make sure the order of the activity logs 
                        //is as expected. Set the comment's creation date to the millisecond before the status event's.
                        //Except don't let it out of bounds with the ticket creation event.
                        resolveTicketComment.CreationDate = new DateTime[]
                        {
                            resolveTicketComment.CreationDate.AddMilliseconds(-1),
                            ticket.CreationDate.AddMilliseconds(1)
                        }.Max();

                        _writeModelContext.InsertTicketEvent(resolveTicketComment);
                    }
                    continue;
                }
                #endregion
                #region Ticket edit
                if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.TicketEdit)
                {
                    // A single edit entry can yield several events, or none when the parsed edit
                    // carries no new values.
                    var ticketEditEvents = CreateTicketEditEvents(hdTicketActivityLog, ticketEventFactory,
                                                                  categoryMappings, priorityMappings);
                    _logger.Trace("-- Ticket edit was split into {0} ticket events: ({1}).", ticketEditEvents.Count, string.Join(", ", ticketEditEvents.Select(e => e.Type.ToString()).ToList()));
                    ticketEditEvents.ForEach(e => _writeModelContext.InsertTicketEvent(e));
                    continue;
                }
                #endregion
                #region Ticket responsible user change
                if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.ResponsibleUserChange)
                {
                    var responsibleUserChange =
                        _parser.ParseTicketActivityLogMessage<TicketResponsibleUserChange>(hdTicketActivityLog);
                    // The new responsible must map through MapUser, while the old one goes through
                    // NullableMapUser so that it may be absent; the legacy real names are passed
                    // through unchanged.
                    var assigneeChangedEvent = ticketEventFactory.CreateTicketAssigneeChangedEvent(
                        userMappings.MapUser(responsibleUserChange.NewResponsibleHdUserId),
                        userMappings.NullableMapUser(responsibleUserChange.OldResponsibleHdUserId),
                        responsibleUserChange.NewResponsibleRealName,
                        responsibleUserChange.OldResponsibleRealName);
                    _writeModelContext.InsertTicketEvent(assigneeChangedEvent);
                    continue;
                }
                #endregion
                #region Attachment deletion
                if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.AttachmentDeletion)
                {
                    var attachmentDeletion =
                        _parser.ParseTicketActivityLogMessage<TicketAttachmentDeletion>(hdTicketActivityLog);
                    // The deleted file name is HTML-encoded and shown struck through after the
                    // translated label, as a plain comment, since no deletion event type is used.
                    var deletedAttachmentComment = string.Format("<p>{0}: <s>{1}</s></p>",
                                                    _translationService.TargetLanguage.DeletedAttachment,
                                                    WebUtility.HtmlEncode(attachmentDeletion.Name));
                    var deletionCommentCreatedEvent = ticketEventFactory.CreateTicketCommentAddedEvent(deletedAttachmentComment);

                    _writeModelContext.InsertTicketEvent(deletionCommentCreatedEvent);
                    continue;
                }
                
                #endregion
                #region Screenshot addition
                if (hdTicketActivityLog.ActivityLogType == HdTicketActivityLogTypeEnum.ScreenshotAddition)
                {
                    var screenshotAddition =
                        _parser.ParseTicketActivityLogMessage<TicketScreenshotAddition>(hdTicketActivityLog);
                    var screenshotCommentHtmlText = MigrationHelpers.ParseToHtml(screenshotAddition.Comment);
                    // The screenshot's comment text becomes the body of a regular comment event.
                    var screenshotCommentCreatedEvent = ticketEventFactory.CreateTicketCommentAddedEvent(screenshotCommentHtmlText);
                    //If screenshot is attached, add the attachment to the comment.
                    _attachmentMappings.AddMapping(screenshotAddition.Screenshot, screenshotCommentCreatedEvent.Id);

                    _writeModelContext.InsertTicketEvent(screenshotCommentCreatedEvent);
                    continue;
                }
                #endregion

                // Any entry type not handled above stops the whole ticket import; events already
                // passed to InsertTicketEvent for this ticket are not taken back by this method.
                throw new ArgumentException(string.Format("Unable to migrate ticket activity log entry {0}", hdTicketActivityLog.HdTicketActivityLogId));
                #endregion
            }

            #region Attachments without comments

            _logger.Trace("-- Importing attachments without comments (count: {0}).", listOfAttachments.Count);
            // Attachments left here matched no comment's 5-second window. They are processed in
            // input order, not sorted by log ID.
            foreach (var hdTicketActivityLog in listOfAttachments)
            {
                _logger.Trace("-- Importing ticket event [{0}] \"{1}\".", hdTicketActivityLog.HdTicketActivityLogId, hdTicketActivityLog.ActivityLogType);
                var eventUserId = userMappings.MapUser(hdTicketActivityLog.HdUserId);
                var ticketEvent = new TicketEventFactory(ticket, eventUserId, hdTicketActivityLog.DateTime.ToUniversalTime());

                // An empty comment exists only to carry the attachment through the mapping below.
                var commentEvent = ticketEvent.CreateTicketCommentAddedEvent(string.Empty);
                var attachment = _parser.ParseTicketActivityLogMessage<TicketAttachmentAddition>(hdTicketActivityLog);
                _attachmentMappings.AddMapping(attachment.File, commentEvent.Id);
                _writeModelContext.InsertTicketEvent(commentEvent);
            }
            #endregion
            #region Ticket Migrated event
            _logger.Trace("-- Creating ticket migrated events.");
            // The migrated event is stamped with the current UTC time and the default user; its Id
            // becomes the TicketEvent of every email stamp created below.
            var ticketMigratedEvent = new TicketEventFactory(ticket, userMappings.GetDefaultUser(),
                                                             DateTime.UtcNow).CreateTicketMigratedEvent();
            ticketMigratedEvent.AffectsLastUpdateDateForEndUser = false; //We don't want it to affect last update time.
            _writeModelContext.InsertTicketEvent(ticketMigratedEvent);
            #endregion
            #region Email Stamps
            _logger.Trace("-- Importing email stamps.");
            // Recipients are worked out once from the full log and reused for every stamp set.
            var mailedUsers = GetMailedUsers(hdTicketActivityLogList.ToList(), ticket, userMappings);
            // The ticket's own message ID is stamped at the creation date with no origin user, so
            // nobody is left out of the recipients.
            var messageStamps = CreateEmailStamps(ticketMigratedEvent.Id, ticketMappings.MapTicketMessageId(currentTicketId), ticket.CreationDate, null, mailedUsers);
            //For each activity log entry that has a message ID, create an email stamp for everyone relevant (who had to have been notified - responsibles, last responsible, observers)
            foreach (var logEntry in hdTicketActivityLogList.ToList().OrderBy(a => a.HdTicketActivityLogId))
            {
                _logger.Trace("-- Importing Message-ID from ticket event [{0}].", logEntry.HdTicketActivityLogId);
                // This pass covers every entry, attachment additions included. Entries with a
                // blank message ID add nothing, and the entry author's mapped ID is removed from
                // the recipients.
                messageStamps.AddRange(CreateEmailStamps(ticketMigratedEvent.Id, logEntry.MessageId, logEntry.DateTime.ToUniversalTime(), userMappings.MapUser(logEntry.HdUserId), mailedUsers));
            }
            // Stamps are inserted only after all of them are built, so a failure while building
            // them leaves no stamps of this ticket inserted.
            messageStamps.ForEach(s => _writeModelContext.InsertMessageStamp(s));
            #endregion
            _logger.Trace("-- Imported all ticket events for ticket [{0}].", currentTicketId);
        }

        /// <summary>
        /// Creates EmailStamp for user on a specific date times of number of users in parameter with specific messageId.
        /// </summary>
        /// <param name="ticketMigrationEvent">The ticket migration event.</param>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="messageDate">The message date.</param>
        /// <param name="originUser">The origin user (user who wrote this message).</param>
        /// <param name="mailedUsers">The mailed users.</param>
        /// <returns></returns>
        private List<EmailStamp> CreateEmailStamps(Guid ticketMigrationEvent, string messageId, DateTime messageDate, int? originUser, List<int> mailedUsers)
        {
            // A null or whitespace messageId yields an empty list, so callers can pass any entry
            // without checking.
            var stamps = new List<EmailStamp>();
            if (!string.IsNullOrWhiteSpace(messageId))
            {
                // users starts as the caller's list; filtering builds a new list, so mailedUsers
                // itself is never changed. Example: mailedUsers [3, 7, 9] with originUser 7 gives
                // stamps for 3 and 9 only.
                var users = mailedUsers;
                if (originUser.HasValue)
                {
                    users = mailedUsers.Where(u => u != originUser.Value).ToList();
                }
                    
                foreach (var mailedUser in users)
                {
                    // Each stamp gets its own new Guid but shares the message ID, event reference
                    // and time with the others from this call.
                    var emailStamp = new EmailStamp
                    {
                        Id = Guid.NewGuid(),
                        MessageId = messageId,
                        TicketEvent = ticketMigrationEvent,
                        CreationTime = messageDate,
                        Addressee = mailedUser,
                    };
                    stamps.Add(emailStamp);
                }
            }
            return stamps;
        }

        #region private methods

        /// <summary>
        /// Creates the generic ticket edited comment message.
        /// </summary>
        /// <param name="editedProperty">The edited property.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="oldValue">The old value.</param>
        /// <returns></returns>
        private string CreateGenericTicketEditedComment(string editedProperty, string newValue, string oldValue)
        {
            // With no old value, the comment shows only the new one; otherwise the old one
            // follows, struck through. The values are HTML-encoded, while the heading and property
            // label are inserted as they are.
            if (string.IsNullOrWhiteSpace(oldValue))
            {
                return string.Format("<p>{0}<br/><strong>{1}:</strong> {2}</p>",
                                _translationService.TargetLanguage.EditedTicketProperties,
                                editedProperty, 
                                WebUtility.HtmlEncode(newValue));
            }
            return string.Format("<p>{0}<br/><strong>{1}:</strong> {2}<br/><s>{3}</s></p>",
                                _translationService.TargetLanguage.EditedTicketProperties,
                                editedProperty, WebUtility.HtmlEncode(newValue), WebUtility.HtmlEncode(oldValue));
        }

        /// <summary>
        /// Parses the ticket activity log message to a ticket edit object.
        /// </summary>
        /// <param name="hdTicketActivityLog">The hd ticket activity log.</param>
        /// <param name="ticketEventFactory">The ticket event factory.</param>
        /// <param name="categoryMappings">The category mappings.</param>
        /// <param name="priorityMappings">The priority mappings.</param>
        private List<TicketEvent> CreateTicketEditEvents(HdTicketActivityLog hdTicketActivityLog, TicketEventFactory ticketEventFactory, CategoryMappings categoryMappings, PriorityMappings priorityMappings)
        {
            // Events are added in a fixed order: subject, description, category, priority, start,
            // finish, work time. Each part is produced only when its new value is present.
            var events = new List<TicketEvent>();
            var ticketEdit = _parser.ParseTicketActivityLogMessage<TicketEdit>(hdTicketActivityLog);

            #region Title
            // The check is for null only, so an empty new topic still produces an event, with the
            // NoSubject text in place of the blank.
            if (ticketEdit.NewTopic != null)
            {
                var newTopicMessage = SanitizeEventString(ticketEdit.NewTopic, _translationService.TargetLanguage.NoSubject);
                var oldTopicMessage = SanitizeEventString(ticketEdit.OldTopic, _translationService.TargetLanguage.NoSubject);
                events.Add(ticketEventFactory.CreateTicketSubjectChangedEvent(newTopicMessage, oldTopicMessage));
            }
            #endregion
            #region Description
            if (ticketEdit.NewDescription != null)
            {
                // Description changes have no dedicated event here, so both versions are written
                // into a generic edited-properties comment.
                var newDescriptionMessage = SanitizeEventString(ticketEdit.NewDescription, _translationService.TargetLanguage.NoDescription);
                var oldDescriptionMessage = SanitizeEventString(ticketEdit.OldDescription, _translationService.TargetLanguage.NoDescription);
                var descriptionEditedMessage = CreateGenericTicketEditedComment(_translationService.TargetLanguage.TicketDescription, newDescriptionMessage, oldDescriptionMessage);
                events.Add(ticketEventFactory.CreateTicketCommentAddedEvent(descriptionEditedMessage));
            }
            #endregion
            #region Category
            if (ticketEdit.NewCategoryId.HasValue)
            {
                // Both IDs are translated to target categories and their Id is read from the
                // result, while the names keep the legacy text, trimmed or replaced by the NoName
                // text.
                var newCategoryId = categoryMappings.MapCategory(ticketEdit.NewCategoryId).Id;
                var oldCategoryId = categoryMappings.MapCategory(ticketEdit.OldCategoryId).Id;
                var newCategoryName = SanitizeEventString(ticketEdit.NewCategoryName);
                var oldCategoryName = SanitizeEventString(ticketEdit.OldCategoryName);
                events.Add(ticketEventFactory.CreateTicketCategoryChangedEvent(newCategoryId, oldCategoryId,
                                                                              newCategoryName, oldCategoryName));
            }
            #endregion
            #region Priority
            if (ticketEdit.NewPriorityId.HasValue)
            {
                // Same pattern as category: mapped IDs plus trimmed legacy names.
                var newPriorityId = priorityMappings.MapPriority(ticketEdit.NewPriorityId).Id;
                var oldPriorityId = priorityMappings.MapPriority(ticketEdit.OldPriorityId).Id;
                var newPriorityName = SanitizeEventString(ticketEdit.NewPriorityName);
                var oldPriorityName = SanitizeEventString(ticketEdit.OldPriorityName);
                events.Add(ticketEventFactory.CreateTicketPriorityChangedEvent(newPriorityId, oldPriorityId,
                                                                              newPriorityName, oldPriorityName));
            }
            #endregion
            #region Start date
            if (!string.IsNullOrWhiteSpace(ticketEdit.NewStart))
            {
                // Start values are OA date numbers in text form; a value of zero or below becomes
                // an empty string.
                var newStartDate = ParseOADate(ticketEdit.NewStart);
                var oldStartDate = string.Empty;
                // When the old start is blank or not positive, oldStartDate stays empty and the
                // comment uses the single-value form.
                if (!string.IsNullOrWhiteSpace(ticketEdit.OldStart))
                {
                    oldStartDate = ParseOADate(ticketEdit.OldStart);
                }
                var startDateComment = CreateGenericTicketEditedComment(_translationService.TargetLanguage.TicketStartDate, newStartDate, oldStartDate);
                events.Add(ticketEventFactory.CreateTicketCommentAddedEvent(startDateComment));
            }
            #endregion
            #region Finish
            if (!string.IsNullOrWhiteSpace(ticketEdit.NewFinish))
            {
                // Same handling as the start date, with the finish label.
                var newFinishDate = ParseOADate(ticketEdit.NewFinish);
                var oldFinishDate = string.Empty;
                if (!string.IsNullOrWhiteSpace(ticketEdit.OldFinish))
                {
                    oldFinishDate = ParseOADate(ticketEdit.OldFinish);
                }
                var finishDateComment = CreateGenericTicketEditedComment(_translationService.TargetLanguage.TicketFinishDate, newFinishDate, oldFinishDate);
                events.Add(ticketEventFactory.CreateTicketCommentAddedEvent(finishDateComment));
            }
            #endregion
            #region Work time
            if (ticketEdit.NewWorkTime.HasValue)
            {
                // Negative or missing values become 0. Example: new -1 gives 0; a null old value
                // also gives 0, because a lifted comparison with null is false.
                var newWorkTime = (ticketEdit.NewWorkTime >= 0 ? ticketEdit.NewWorkTime ?? 0 : 0);
                var oldWorkTime = (ticketEdit.OldWorkTime >= 0 ? ticketEdit.OldWorkTime ?? 0 : 0);
                events.Add(ticketEventFactory.CreateTicketWorkingTimeChangedEvent(newWorkTime, oldWorkTime));
            }
            #endregion
            return events;
        }

        /// <summary>
        /// Returns the list of users who need to be notified about the ticket.
        /// </summary>
        /// <param name="hdTicketActivityLogList">The hd ticket activity log list.</param>
        /// <param name="currentTicket">The current ticket.</param>
        /// <param name="userMappings">The user mappings.</param>
        /// <returns></returns>
        private List<int> GetMailedUsers(List<HdTicketActivityLog> hdTicketActivityLogList, Ticket currentTicket, UserMappings userMappings)
        {
            // Builds a duplicate-free list in this order: each former responsible (the old side of
            // every responsible change), then the creator, then the current assignee. IDs that
            // userMappings does not map are skipped.
            var mailedUsers = new List<int>();
            //Add all users that at some point were a responsible of the ticket.
            foreach (var hdTicketActivityLog in hdTicketActivityLogList.Where(a => a.ActivityLogType == HdTicketActivityLogTypeEnum.ResponsibleUserChange).OrderBy(a => a.HdTicketActivityLogId))
            {
                var ticketEdit =
                    _parser.ParseTicketActivityLogMessage<TicketResponsibleUserChange>(hdTicketActivityLog);
                // Only OldResponsibleHdUserId is collected; the new side of a change reaches the
                // list only if it is the creator or the current assignee.
                if (!mailedUsers.Contains(ticketEdit.OldResponsibleHdUserId) && userMappings.IsMapped(ticketEdit.OldResponsibleHdUserId))
                {
                    mailedUsers.Add(ticketEdit.OldResponsibleHdUserId);
                }
            }
            //Then add ticket creator
            if (!mailedUsers.Contains(currentTicket.CreatorUserId) && userMappings.IsMapped(currentTicket.CreatorUserId))
            {
                mailedUsers.Add(currentTicket.CreatorUserId);
            }
            //If anyone was not added (If they never changed the assignee and are no longer the assignee), add them manually.
            if (currentTicket.AssigneeId.HasValue)
            {
                if (!mailedUsers.Contains(currentTicket.AssigneeId.Value))
                {
                    if (userMappings.IsMapped(currentTicket.AssigneeId.Value))
                    {
                        mailedUsers.Add(currentTicket.AssigneeId.Value);
                    }
                }
            }
            return mailedUsers;
        }

        /// <summary>
        /// Uses the OldTopic of the first edit entry, in log ID order, that carries one. A blank
        /// old topic gives the translated NoSubject text. With no such entry, or a blank result,
        /// the ticket's current subject is used.
        /// </summary>
        private string GetOriginalSubject(List<HdTicketActivityLog> hdTicketActivityLogList, Ticket currentTicket)
        {
            string oldSubject = null;
            foreach (var hdTicketActivityLog in hdTicketActivityLogList.Where(a => a.ActivityLogType == HdTicketActivityLogTypeEnum.TicketEdit).OrderBy(a => a.HdTicketActivityLogId))
            {
                var ticketEdit =
                    _parser.ParseTicketActivityLogMessage<TicketEdit>(hdTicketActivityLog);
                if (ticketEdit.OldTopic != null)
                {
                    if (string.IsNullOrWhiteSpace(ticketEdit.OldTopic))
                    {
                        oldSubject = _translationService.TargetLanguage.NoSubject;
                        break;
                    }
                    oldSubject = ticketEdit.OldTopic;
                    break; 
                }
            }
            if (string.IsNullOrWhiteSpace(oldSubject))
            {
                oldSubject = currentTicket.Subject;
            }
            return oldSubject;
        }

        /// <summary>
        /// Parses the OA date.
        /// </summary>
        /// <param name="oaDate">The oa date.</param>
        /// <returns></returns>
        private string ParseOADate(string oaDate)
        {
            // Invariant culture makes the decimal point parse the same on any machine, as in
            // "12.5". Non-numeric text throws FormatException, and values outside the OA range
            // make FromOADate throw.
            double oaDouble = Double.Parse(oaDate, NumberFormatInfo.InvariantInfo);
            if (oaDouble > 0)
            {
                // The date is rendered with the current culture's default format, so the comment
                // text depends on the culture of the machine running the migration.
                return DateTime.FromOADate(oaDouble).ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Sanitizes the event string.
        /// Trims the text. Also, if the text is entirely whitespace or null, replaces it with "[no name]" or the parameter noNameMessage.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="noNameMessage">The no name message.</param>
        /// <returns></returns>
        private string SanitizeEventString(string text, string noNameMessage = null)
        {
            // The fallback is resolved first, so a blank noNameMessage falls back to the
            // translated NoName text.
            if (string.IsNullOrWhiteSpace(noNameMessage))
            {
                noNameMessage = _translationService.TargetLanguage.NoName;
            }
            if (!string.IsNullOrWhiteSpace(text))
            {
                // Surrounding whitespace is trimmed. Example: "  Net " becomes "Net", while null
                // or "   " becomes the fallback.
                return text.Trim();
            }
            return noNameMessage;
        }
        #endregion
        #region private fields

        /// <summary>
        /// Shared across every import run by this instance.
        /// </summary>
        private AttachmentMappings _attachmentMappings;
        /// <summary>
        /// NLog logger named after this class; all messages here are written at Trace level.
        /// </summary>
        private Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Decodes an entry's message into the typed payload requested by each call site.
        /// </summary>
        private TicketActivityLogParser _parser;
        /// <summary>
        /// Source of every user-visible text the migration writes: headings, labels and
        /// placeholders.
        /// </summary>
        private TranslationService _translationService;
        /// <summary>
        /// Receives every ticket event and message stamp; this class only inserts and never reads
        /// back.
        /// </summary>
        private IWriteModelContext _writeModelContext;
        #endregion
    }
}
