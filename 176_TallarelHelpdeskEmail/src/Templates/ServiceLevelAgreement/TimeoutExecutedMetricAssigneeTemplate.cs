using System;
using Tallarel.Core.App.Helper.Email;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Model.Utils.Email;

namespace Tallarel.Helpdesk.Email.Templates.ServiceLevelAgreement;

/// <summary>
/// Subscriber is the fallback address, used only when no user receiver is set.
/// </summary>
public class MetricOverRunTemplateData : ATemplateData
{
    public Metric Metric { get; set; }
    public string Subscriber { get; set; }
    public Ticket Ticket { get; set; }
    public Uri? TicketUrl { get; set; }
}

/// <summary>
/// Breach notices aimed at the ticket's origin. The logic is the same as the assignee variant, so
/// the two are kept as separate types.
/// </summary>
public abstract class ATimeoutExecutedMetricOriginTemplate : AEmailTemplateWithUserReceiver<MetricOverRunTemplateData>
{
    protected ATimeoutExecutedMetricOriginTemplate(MessageIdGenerator messageIdGenerator) : base(messageIdGenerator)
    {
    }

    protected override User? Receiver => Input.Receiver;

    protected override EmailStamp EmailStamp =>
        new ServiceLevelAgreementEmailStamp(Receiver, MessageId, Input.Ticket, Input.Metric);

    /// <summary>
    /// Overrides the base processing so that a subscriber address can stand in when there is no
    /// user.
    /// </summary>
    public override OutgoingEmailMessageMetadata Process(MetricOverRunTemplateData input)
    {
        // Input must be set before the message id and stamp are made, because Receiver and
        // EmailStamp read it.
        Input = input;

        // Must run before EmailStamp is read, since the stamp captures MessageId.
        GenerateMessageId();

        // With a null Receiver, Subscriber must be a valid address, or the MailAddress constructor
        // throws.
        return new OutgoingEmailMessageMetadata<EmailStamp, User?>
        {
            MessageId = MessageId,
            AutoSubmitted = AutoSubmitted.AUTO_GENERATED,
            Addressee = Receiver != null
                ? MailAddressHelper.GetMailAddress(Receiver)
                : new System.Net.Mail.MailAddress(input.Subscriber),
            References = [],
            InReplyTo = [],
            Attachments = [],
            EmailStamp = EmailStamp
        };
    }
}

/// <summary>
/// Breach notices aimed at the assignee. The logic is the same as the origin variant.
/// </summary>
public abstract class ATimeoutExecutedMetricAssigneeTemplate : AEmailTemplateWithUserReceiver<MetricOverRunTemplateData>
{
    protected ATimeoutExecutedMetricAssigneeTemplate(MessageIdGenerator messageIdGenerator) : base(messageIdGenerator)
    {
    }

    protected override User? Receiver => Input.Receiver;

    protected override EmailStamp EmailStamp =>
        new ServiceLevelAgreementEmailStamp(Receiver, MessageId, Input.Ticket, Input.Metric);

    public override OutgoingEmailMessageMetadata Process(MetricOverRunTemplateData input)
    {
        // Input must be set before the message id and stamp are made, because Receiver and
        // EmailStamp read it.
        Input = input;

        // Must run before EmailStamp is read, since the stamp captures MessageId.
        GenerateMessageId();

        // With a null Receiver, Subscriber must be a valid address, or the MailAddress constructor
        // throws.
        return new OutgoingEmailMessageMetadata<EmailStamp, User?>
        {
            MessageId = MessageId,
            AutoSubmitted = AutoSubmitted.AUTO_GENERATED,
            Addressee = Receiver != null
                ? MailAddressHelper.GetMailAddress(Receiver)
                : new System.Net.Mail.MailAddress(input.Subscriber),
            References = [],
            InReplyTo = [],
            Attachments = [],
            EmailStamp = EmailStamp
        };
    }
}

/// <summary>
/// The concrete types differ only in name, so each breach kind can have its own template.
/// </summary>
public class TimeoutExecutedMetricAssigneeTemplate(MessageIdGenerator messageIdGenerator)
    : ATimeoutExecutedMetricAssigneeTemplate(messageIdGenerator);
public class TimeoutExecutedMetricFirstResponseAssignee(MessageIdGenerator messageIdGenerator)
    : ATimeoutExecutedMetricAssigneeTemplate(messageIdGenerator);
public class TimeoutExecutedMetricFirstResponseOriginTemplate(MessageIdGenerator messageIdGenerator)
    : ATimeoutExecutedMetricOriginTemplate(messageIdGenerator);
public class TimeoutExecutedMetricOriginTemplate(MessageIdGenerator messageIdGenerator)
    : ATimeoutExecutedMetricOriginTemplate(messageIdGenerator);
