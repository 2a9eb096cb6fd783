/*
 * Emails for user account flows: password reset, activation, activation by an administrator, and
 * waiting for activation. Each template addresses Input.User and stamps the message with a
 * UserEmailStamp holding only the receiver and message ID, so no ticket is involved. None of these
 * templates overrides References. The data classes expose public fields rather than properties.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;
using System;

namespace Tallarel.Helpdesk.Email.Templates.Users;

public class ResetPasswordTemplate : AEmailTemplateWithUserReceiver<ResetPasswordTemplateData>
{
    public ResetPasswordTemplate(MessageIdGenerator messageIdGenerator)
        : base(messageIdGenerator)
    {
    }

    /// <summary>
    /// Unlike the ticket templates, this stamp has no direction, no ticket and no event.
    /// </summary>
    protected override EmailStamp EmailStamp { get => new UserEmailStamp(Receiver, MessageId); }
    protected override User Receiver { get => Input.User; }
}

public class UserActivationTemplate : AEmailTemplateWithUserReceiver<UserActivationTemplateData>
{
    public UserActivationTemplate(MessageIdGenerator messageIdGenerator)
        : base(messageIdGenerator)
    {
    }

    protected override EmailStamp EmailStamp { get => new UserEmailStamp(Receiver, MessageId); }
    protected override User Receiver { get => Input.User; }
}

public class UserActivatedByAdminTemplate : AEmailTemplateWithUserReceiver<UserActivatedByAdminTemplateData>
{
    public UserActivatedByAdminTemplate(MessageIdGenerator messageIdGenerator)
        : base(messageIdGenerator)
    {
    }

    protected override EmailStamp EmailStamp { get => new UserEmailStamp(Receiver, MessageId); }
    protected override User Receiver { get => Input.User; }
}

public class ResetPasswordTemplateData : ATemplateData
{
    /// <summary>
    /// UrlGenerator.SetNewPasswordUrl produces a link of this shape: a token abc gives the
    /// front-end endpoint plus /#/set-new-password/abc.
    /// </summary>
    public Uri SetNewPasswordUrl;
    public User User;
}

public class UserActivationTemplateData : ATemplateData
{
    public Uri ActivationUrl;
    public string FullName;
    public User User;
}

public class UserActivatedByAdminTemplateData : ATemplateData
{
    public Uri LoginPage;
    public User User;
}

/// <summary>
/// Same receiver and stamp pattern as the other account templates, typed to the
/// waiting-for-activation data.
/// </summary>
public class UserWaitForActivationTemplate: AEmailTemplateWithUserReceiver<UserWaitForActivationTemplateData>
{
    public UserWaitForActivationTemplate(MessageIdGenerator messageIdGenerator)
        : base(messageIdGenerator)
    {
    }

    protected override EmailStamp EmailStamp { get => new UserEmailStamp(Receiver, MessageId); }
    protected override User Receiver { get => Input.User; }
}

public class UserWaitForActivationTemplateData : ATemplateData
{
    public Uri ActivationUrl;
    public string FullName;
    public User User;
    /// <summary>
    /// UserEmail and UserFullName sit beside User and FullName. The template takes the receiver
    /// only from User.
    /// </summary>
    public string UserEmail;
    public string UserFullName;
}
