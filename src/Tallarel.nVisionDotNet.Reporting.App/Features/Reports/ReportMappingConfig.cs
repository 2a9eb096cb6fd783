/*
 * Configures Mapster mappings from Report entities to list and detail DTOs, turning stored error
 * texts into error-code enums by exact match. The detail DTO also gets its stored parameter JSON
 * unpacked. E-mail addresses are resolved separately by the public DeserializeEmailAddresses
 * overloads. They fill a DTO's EmailAddresses from its stored JSON and fall back to the schedule's
 * recipients for sent reports that stored none.
 */
using System.Text.Json;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Mapster;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports;

public class ReportMappingConfig : IRegister
{
    /// <summary>
    /// The creator comes from the user row, the error codes from the stored error texts, and a
    /// report's parameters from their stored snapshots.
    /// </summary>
    public void Register(TypeAdapterConfig config)
    {
        config.ForType<Report, ReportListItemDto>()
            .Map(dst => dst.CreatedBy, src => src.CreatedByUser)
            .Map(dst => dst.GenerationErrorCode, src => MapGenerationErrorCode(src.GenerationErrorMessage))
            .Map(dst => dst.DeliveryErrorCode, src => MapDeliveryErrorCode(src.DeliveryErrorMessage));

        config.ForType<Report, ReportDto>()
            .Map(dst => dst.CreatedBy, src => src.CreatedByUser)
            .Map(dst => dst.GenerationErrorCode, src => MapGenerationErrorCode(src.GenerationErrorMessage))
            .Map(dst => dst.DeliveryErrorCode, src => MapDeliveryErrorCode(src.DeliveryErrorMessage))
            .Map(dst => dst.Parameters, src => src.ParametersJson.DeserializeParameterSnapshots(null, false));
    }

    /// <summary>
    /// A null text means there is no generation error. Each known message constant maps to its own
    /// code, and any other text becomes UnexpectedError, including one that differs only in case.
    /// </summary>
    public static ReportGenerationErrorCode? MapGenerationErrorCode(string? generationErrorMessage) => generationErrorMessage switch
    {
        null => null,
        ReportGenerationErrorMessages.Timeout => ReportGenerationErrorCode.Timeout,
        ReportGenerationErrorMessages.MemoryLimitExceeded => ReportGenerationErrorCode.MemoryLimitExceeded,
        _ => ReportGenerationErrorCode.UnexpectedError
    };

    /// <summary>
    /// Compares the text by ordinal equality against each known delivery message in turn. Both
    /// DeliveryResultLost and NoDeliveryResult map to the DeliveryResultLost code, null means there
    /// is no delivery error, and any other text yields UnexpectedError.
    /// </summary>
    public static ReportDeliveryErrorCode? MapDeliveryErrorCode(string? deliveryErrorMessage)
    {
        if (deliveryErrorMessage == null)
        {
            return null;
        }

        if (deliveryErrorMessage == ReportDeliveryErrorMessages.OutgoingNotificationsDisabled)
        {
            return ReportDeliveryErrorCode.OutgoingNotificationsDisabled;
        }

        if (deliveryErrorMessage == ReportDeliveryErrorMessages.MailboxSendingDisabled)
        {
            return ReportDeliveryErrorCode.MailboxSendingDisabled;
        }

        if (deliveryErrorMessage == ReportDeliveryErrorMessages.MailerNotConfigured)
        {
            return ReportDeliveryErrorCode.MailerNotConfigured;
        }

        if (deliveryErrorMessage == ReportDeliveryErrorMessages.NoRecipients)
        {
            return ReportDeliveryErrorCode.NoRecipients;
        }

        if (deliveryErrorMessage == ReportDeliveryErrorMessages.SendFailed)
        {
            return ReportDeliveryErrorCode.SendFailed;
        }

        if (deliveryErrorMessage == ReportDeliveryErrorMessages.DeliveryResultLost ||
            deliveryErrorMessage == ReportDeliveryErrorMessages.NoDeliveryResult)
        {
            return ReportDeliveryErrorCode.DeliveryResultLost;
        }

        return ReportDeliveryErrorCode.UnexpectedError;
    }

    /// <summary>
    /// Both overloads overwrite EmailAddresses on an already-mapped DTO using its
    /// EmailAddressesJson and DeliveryStatus, so they only give a result once those fields are
    /// filled.
    /// </summary>
    public static void DeserializeEmailAddresses(ReportListItemDto dto, ReportRecipientDto? scheduleRecipient)
    {
        dto.EmailAddresses = ResolveEmailAddresses(dto.EmailAddressesJson, dto.DeliveryStatus, scheduleRecipient);
    }

    public static void DeserializeEmailAddresses(ReportDto dto, ReportRecipientDto? scheduleRecipient)
    {
        dto.EmailAddresses = ResolveEmailAddresses(dto.EmailAddressesJson, dto.DeliveryStatus, scheduleRecipient);
    }

    private static IReadOnlyCollection<string> ResolveEmailAddresses(
        string? emailAddressesJson,
        ReportDeliveryStatus? deliveryStatus,
        ReportRecipientDto? scheduleRecipient)
    {
        var emailAddresses = emailAddressesJson.DeserializeEmailAddresses();

        // The schedule's recipients are used only when none were stored, a schedule recipient
        // exists and the report was Sent.
        var shouldKeepStoredAddresses = emailAddresses.Count > 0 ||
            scheduleRecipient == null ||
            deliveryStatus is not ReportDeliveryStatus.Sent;

        if (shouldKeepStoredAddresses)
        {
            return emailAddresses;
        }

        // Merges the schedule's explicit addresses with its users' e-mails, drops null or blank
        // entries and removes duplicates while ignoring case. For example, explicit A plus users
        // a, blank and B gives two addresses.
        return scheduleRecipient.EmailAddresses
            .Concat(scheduleRecipient.Users.Select(user => user.Email))
            .Where(emailAddress => !string.IsNullOrWhiteSpace(emailAddress))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }
}
