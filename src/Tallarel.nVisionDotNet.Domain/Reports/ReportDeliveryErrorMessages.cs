/*
 * Holds fixed, readable texts that say why a report's e-mail delivery did not succeed.
 */
namespace Tallarel.nVisionDotNet.Domain.Reports;

public static class ReportDeliveryErrorMessages
{
    public const string OutgoingNotificationsDisabled = "Outgoing notifications disabled";

    public const string MailboxSendingDisabled = "Mailbox is configured to not send e-mails.";

    public const string MailerNotConfigured = "E-mail sending configuration is incomplete.";

    public const string NoRecipients = "No recipient address could be read from the To field.";

    public const string SendFailed = "E-mail sending failed.";

    public const string ReportFileMissing = "Report file is missing.";

    /// <summary>
    /// These texts are const, so any assembly that uses them copies the value in when it is built.
    /// Callers must be rebuilt to pick up a changed text.
    /// </summary>
    public const string DeliveryResultLost = "E-mail delivery result was lost when the nVision service restarted.";

    public const string NoDeliveryResult = "No e-mail delivery result was received within 24 hours.";
}
