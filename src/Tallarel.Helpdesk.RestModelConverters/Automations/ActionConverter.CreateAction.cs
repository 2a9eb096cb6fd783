/*
 * Turns an automation action request into a domain AutomationAction. The request's Type string
 * picks a TicketActionType. Each case then reads its argument through a helper that checks the
 * request's runtime shape: StringArgument for text or ids, CommentArgument for comments, or the
 * email data for notifications. Ids are resolved through the repositories and the user service,
 * and HTML content goes through the sanitizer. A failed Require check throws an ArgumentException
 * naming the domain type involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.RestModelConverters.Automations
{
  internal partial class ActionConverter
  {
    /// <summary>
    /// Builds the domain action named by the request's type from its argument: a status name, a
    /// priority, category or device id, a subject suffix, a comment, the watchers' ids or the
    /// e-mail notification.
    /// </summary>
    public AutomationAction CreateAction(BaseNewAction newAction)
    {
      // Enum.TryParse matches member names case-sensitively and also accepts numeric strings. So
      // "99" parses to an undefined value, which reaches the default branch and throws
      // ArgumentOutOfRangeException.
      Require.IsTrue(Enum.TryParse(newAction.Type, out TicketActionType actionType),
        () => new ArgumentException<TicketActionType>("Unable to resolve the automation action type"));

      switch (actionType)
      {
        case TicketActionType.SetTicketStatus:
          // The status name is parsed the same way as the action type; a missing or empty argument
          // has already failed inside StringArgument.
          Require.IsTrue(Enum.TryParse(StringArgument(newAction), out TicketStatus status),
            () => new ArgumentException<TicketStatus>("Unable to resolve the ticket status"));
          return new SetTicketStatusAction(status);
        case TicketActionType.SetTicketPriority:
          // new Guid throws FormatException for a malformed id rather than failing a Require
          // check.
          return new SetTicketPriorityAction(_priorityRepository.Get(new Guid(StringArgument(newAction))));
        case TicketActionType.SetTicketCategory:
          return new SetTicketCategoryAction(_categoryRepository.Get(new Guid(StringArgument(newAction))));
        case TicketActionType.SetTicketRelatedDevice:
          // Devices are keyed by int here, and int.Parse throws on non-numeric or out-of-range
          // text.
          return new SetTicketRelatedDeviceAction(_deviceRepository.Get(int.Parse(StringArgument(newAction))));
        case TicketActionType.ExtendTicketSubject:
          return new ExtendTicketSubjectAction(StringArgument(newAction));
        case TicketActionType.AddTicketInternalComment:
        {
          var comment = CommentArgument(newAction);
          return new AddInternalCommentToTicketAction(_sanitizer.Sanitize(comment.Subject), GetFiles(comment.Attachments), GetArticles(comment.Articles));
        }
        case TicketActionType.AddTicketPublicComment:
        {
          var comment = CommentArgument(newAction);
          return new AddPublicCommentToTicketAction(_sanitizer.Sanitize(comment.Subject), GetFiles(comment.Attachments), GetArticles(comment.Articles));
        }
        case TicketActionType.AddTicketWatcher:
          // A request of any other shape, or a null argument, yields an empty watcher list rather
          // than an error.
          var watcherIds = (newAction as NewAddTicketWatcherAction)?.Argument ?? new int[0];
          // Select is deferred, so each user is looked up when the sequence is enumerated, not
          // here.
          return new AddTicketWatcherAction(watcherIds.Select(id => _userService.Get(id)));
        case TicketActionType.SendEmailNotification:
          return CreateEmailAction(newAction);
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Accepts only the non-generic NewAction with a non-empty argument; any other request shape
    /// fails the same check as a missing argument.
    /// </summary>
    private static string StringArgument(BaseNewAction newAction)
    {
      var action = newAction as NewAction;
      Require.IsTrue(action != null && !string.IsNullOrEmpty(action.Argument),
        () => new ArgumentException<AutomationAction>($"Action {newAction.Type} needs an argument"));
      return action.Argument;
    }

    /// <summary>
    /// Requires the request to be a NewAction&lt;AddCommentArgument&gt; with a non-null argument.
    /// </summary>
    private static AddCommentArgument CommentArgument(BaseNewAction newAction)
    {
      var argument = (newAction as NewAction<AddCommentArgument>)?.Argument;
      Require.IsTrue(argument != null, () => new ArgumentException<AutomationAction>($"Action {newAction.Type} needs a comment"));
      return argument;
    }

    /// <summary>
    /// A null id list gives an empty collection. ToList runs every lookup now, and a malformed id
    /// throws FormatException from new Guid.
    /// </summary>
    private ICollection<DomainModel.Files.File> GetFiles(IEnumerable<string> ids)
    {
      return (ids ?? Enumerable.Empty<string>()).Select(id => _fileRepository.Get(new Guid(id))).ToList();
    }

    private ICollection<DomainModel.Articles.Article> GetArticles(IEnumerable<string> ids)
    {
      return (ids ?? Enumerable.Empty<string>()).Select(id => _articleRepository.Get(new Guid(id))).ToList();
    }

    /// <summary>
    /// Each receiver adds its kind of recipient: the requester, the assignee, e-mail addresses or
    /// users by id.
    /// </summary>
    private AutomationAction CreateEmailAction(BaseNewAction newAction)
    {
      // The email data may come as a NewAction<EmailData> or as a NewEmailAction; the first
      // non-null argument is used.
      EmailData email = (newAction as NewAction<EmailData>)?.Argument ?? (newAction as NewEmailAction)?.Argument;
      Require.IsTrue(email != null, () => new ArgumentException<AutomationAction>("E-mail notification needs its subject, content and receivers"));

      // Receivers are sorted by runtime type. Example: a ToAssignee receiver plus a ToAddresses
      // receiver with two addresses gives those two addresses, no user ids, the assignee flag true
      // and the requester flag false.
      var receivers = email.Receivers ?? new BaseEmailNotificationArgument[0];
      var addresses = receivers.OfType<ToAddressesEmailNotificationArgument>().SelectMany(r => r.Value ?? Enumerable.Empty<string>()).ToList();
      // Each id goes through the user service, and only the returned user's Id is kept.
      var userIds = receivers.OfType<ToUsersEmailNotificationArgument<int>>().SelectMany(r => r.Value ?? Enumerable.Empty<int>())
        .Select(id => _userService.Get(id).Id).ToList();

      // Only the content is sanitized; the subject passes through as sent.
      return new SendTicketEmailNotificationAction(email.Subject, _sanitizer.Sanitize(email.Content), addresses, userIds,
        receivers.OfType<ToAssigneeEmailNotificationArgument>().Any(), receivers.OfType<ToRequesterEmailNotificationArgument>().Any());
    }
  }
}
