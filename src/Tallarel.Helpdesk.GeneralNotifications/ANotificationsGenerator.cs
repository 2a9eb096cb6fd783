/*
 * Provides the shared delivery path for notification generators. A subclass fills one template
 * data object and passes each candidate receiver to ProcessUser or ProcessAdminOrAgent. Those
 * methods check eligibility, set the receiver on the shared object and send an email when the
 * address parses. They then optionally store a notification through the overridable
 * StoreNotification hook and record the receiver, so later calls on the same instance skip them.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.GeneralNotifications;

public abstract class ANotificationsGenerator<TTemplateData> where TTemplateData : HelpDesk.Domain.Model.Utils.Email.ATemplateData
{
    protected readonly IHDEmailGenerator<TTemplateData> _emailGenerator;
    /// <summary>
    /// Holds receivers already handled or pre-excluded, compared by User's own equality; any user
    /// in here fails CanNotifyUser for every later call on this instance.
    /// </summary>
    private readonly HashSet<User> _notifiedUsers;

    protected ANotificationsGenerator(IHDEmailGenerator<TTemplateData> emailGenerator)
    {
        _emailGenerator = emailGenerator;
        _notifiedUsers = [];
    }

    protected bool CanNotifyUser(User receiver)
    {
        if (receiver == null)
            return false;

        if (receiver.Id <= 0)
            return false;

        return !receiver.Deleted && receiver.Enabled && receiver.Activated && !_notifiedUsers.Contains(receiver);
    }

    protected void ExcludeUserFromNotifications(User receiver)
    {
        if (receiver != null && receiver.Id > 0)
            _notifiedUsers.Add(receiver);
    }

    /// <summary>
    /// Any exception from parsing, including a null or empty address or a null user, is reported as
    /// an invalid email rather than propagated.
    /// </summary>
    protected bool HasValidEmail(User user)
    {
        try
        {
            new MailAddress(user.Email);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    protected void ProcessAdminOrAgent<TEmailTemplate>(User receiver, TTemplateData templateData,
        NotificationType? notificationType = null)
        where TEmailTemplate : IEmailTemplate<TTemplateData>
    {
        if (IsEndUserOrEmpty(receiver))
            return;

        ProcessUser<TEmailTemplate>(receiver, templateData, notificationType);
    }

    protected void ProcessUser<TEmailTemplate>(User receiver, TTemplateData templateData,
        NotificationType? notificationType = null, bool generateOnlyEmailNotification = false)
        where TEmailTemplate : IEmailTemplate<TTemplateData>
    {
        if (!CanNotifyUser(receiver))
            return;

        templateData.Receiver = receiver;

        if (HasValidEmail(receiver))
            _emailGenerator.Process<TEmailTemplate>(templateData, notificationType);

        if (!generateOnlyEmailNotification && notificationType.HasValue)
            StoreNotification(receiver, templateData, notificationType.Value);

        // Runs even when no email went out because the address was invalid, so a user reached once
        // is not tried again in another role.
        ExcludeUserFromNotifications(receiver);
    }

    protected virtual void StoreNotification(User receiver, TTemplateData templateData, NotificationType notificationType)
    {
    }

    private bool IsEndUserOrEmpty(User receiver)
    {
        return receiver == null || receiver.UserRoleHd == UserRoleHd.EndUser;
    }
}
