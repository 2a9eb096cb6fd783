/*
 * Turns a comment-added event into one notification email for each interested user.
 * GenerateAllEmails takes the ticket's requester and assignee, minus the comment's author, and
 * resolves them through the user service. It builds template data for each user and passes it to a
 * CommentAddedNotificationTemplate. That data holds the sanitized ticket text, the current
 * comment, earlier non-internal comments and the attachments, with images inlined as base64 data
 * URIs. The result is a lazy sequence, so the lookups and rendering run only when it is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using Tallarel.Helpdesk.DomainCore.Email;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.DomainCore.Security;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Configuration;
using Tallarel.Helpdesk.Email.Persistence;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Settings;

namespace Tallarel.Helpdesk.Email.Templates.CommentAdded
{
    public class CommentNotificationGenerator
    {
        private readonly ILogger _logger;
        private readonly IUserService _userService;
        private readonly UrlGenerator _urlGenerator;
        private readonly IResourceAccessor _resourceAccessor;
        private readonly ISettingsService _settingsService;
        private readonly IEmailStampRepository _emailStampRepository;
        private readonly IWithFormattingSanitizer _withFormattingSanitizer;
        private readonly IPureSanitizer _pureSanitizer;

        public CommentNotificationGenerator(
            ILoggerFactory loggerFactory,
            IResourceAccessor resourceAccessor,
            IUserService userService,
            IEmailConfiguration config,
            ISettingsService settingsService,
            IEmailStampRepository emailStampRepository,
            IWithFormattingSanitizer withFormattingSanitizer,
            IPureSanitizer pureSanitizer)
        {
            this._logger = loggerFactory.Get();
            this._userService = userService;
            // UrlGenerator is built here from the configuration, not injected, so every ticket
            // link comes from the IEmailConfiguration passed in.
            this._urlGenerator = new UrlGenerator(config);
            this._resourceAccessor = resourceAccessor;
            this._settingsService = settingsService;
            this._emailStampRepository = emailStampRepository;
            this._withFormattingSanitizer = withFormattingSanitizer;
            this._pureSanitizer = pureSanitizer;
        }

        public IEnumerable<OutgoingEmailMessage> GenerateAllEmails(TicketCommentAddedEvent input)
        {
            // A new template is made on each call with the settings read now, so later calls pick
            // up changed settings.
            var commentAddedNotificationTemplate = new CommentAddedNotificationTemplate(_resourceAccessor, _settingsService.Get(), _emailStampRepository);

            // Deferred LINQ: enumerating the result twice repeats the user lookups and produces a
            // second, separate set of messages.
            return GetAddressees(input)
                .Select(addressee => GetTemplateData(addressee, input))
                .Select(commentAddedNotificationTemplate.Produce);
        }

        protected IEnumerable<User> GetAddressees(TicketCommentAddedEvent templateData)
        {
            var requesterId = templateData.Ticket.Requester.Id;
            var assignee = templateData.Ticket.Assignee;
            var eventCreationUserId = templateData.UserId;
            // Example: requester 5, assignee 7, author 5 gives [5, 7], minus 5, which is [7].
            // Requester 5, assignee 5 and no author gives [5, 5], which becomes [5] after
            // Distinct.
            IEnumerable<int> collection = new[] { requesterId };
            if (assignee != null)
                collection = collection.Concat(new[]
                {
                    assignee.Id
                });
            if (eventCreationUserId.HasValue)
                collection = collection.Except(new[]
                {
                    eventCreationUserId.Value
                });
            // Distinct matters when there is no author, because Except is skipped and the
            // requester may also be the assignee. Users the service cannot find come back as null
            // and are dropped.
            var addressees = collection
                .Distinct()
                .Select(GetUser)
                .Where(u => u != null);
            return addressees;
        }

        private User GetUser(int userId)
        {
            try
            {
                // Only NotFoundException is caught. It is logged at Info and turned into null so
                // the user is skipped, and any other failure propagates to the enumerating caller.
                return this._userService.Get(userId);
            }
            catch (NotFoundException<User> ex)
            {
                this._logger.Info(ex.Msg);
                return null;
            }
        }

        private CommentAddedNotificationTemplate.TemplateData GetTemplateData(User addressee, TicketCommentAddedEvent comment)
        {
            var ticket = comment.Ticket;
            return new CommentAddedNotificationTemplate.TemplateData()
            {

                Addressee = addressee,
                Ticket = ticket,
                TicketUrl = this._urlGenerator.GetTicketUri(comment.Ticket).ToString(),
                TicketSubject = _pureSanitizer.Sanitize(ticket.Subject),
                TicketDescription = _withFormattingSanitizer.Sanitize(ticket.Description),
                TicketDisplayId = ticket.DisplayId,
                Attachments = comment.Attachments == null
                    ? new CommentAddedNotificationTemplate.TemplateData.AttachmentTemplateData[0]
                    : comment.Attachments.Select(GetTemplateData).ToArray(),
                CurrentComment = GetTemplateData(comment),
                PreviousComments = ticket.Events
                                       .OfType<TicketCommentAddedEvent>()
                                       .Where(c => !c.IsInternal && c.CreationDate <= comment.CreationDate && c.Id != comment.Id)
                                       .OrderByDescending(c => c.CreationDate)
                                       .Select(GetTemplateData),
                HelpdeskName = _settingsService.Get().Appearance.HelpdeskName
            };
        }

        private CommentAddedNotificationTemplate.TemplateData.CommentTemplateData GetTemplateData(
            TicketCommentAddedEvent comment)
        {
            return new CommentAddedNotificationTemplate.TemplateData.CommentTemplateData()
            {
                User = comment.User,
                Content =  _withFormattingSanitizer.Sanitize(comment.Content),
                CreationDate = comment.CreationDate.ToLocalTime()
            };
        }

        private CommentAddedNotificationTemplate.TemplateData.AttachmentTemplateData GetTemplateData(File file)
        {
            var imageFile = file as ImageFile;
            return new CommentAddedNotificationTemplate.TemplateData.AttachmentTemplateData()
            {
                IsImage = imageFile != null,
                FileName = file.Name,
                ImageContentBase64 = this.GetDataBase64(imageFile)
            };
        }

        private string GetDataBase64(ImageFile img)
        {
            if (img == null)
            {
                return null;
            }
            // The first thumbnail is used when present, otherwise the full content. Example:
            // ContentType "image/png" with bytes {1, 2, 3} gives "data:image/png;base64, AQID".
            Thumbnail thumbnail = img.Thumbnails.FirstOrDefault();
            byte[] data = thumbnail != null ? thumbnail.Data : img.Content.Data;
            return string.Format("data:{0};base64, {1}", img.ContentType, Convert.ToBase64String(data));
        }
    }
}
