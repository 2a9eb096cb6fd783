using System.Diagnostics;
using Tallarel.nVisionDotNet.Common.App.Extensions;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;

/// <summary>
///     Represents a command to be processed.
/// </summary>
public class CommandRow
{
    public CommandRow(
        Guid commandId,
        DateTime timestamp,
        DateTime? scheduledSendTime,
        string commandType,
        int? userId,
        string recipientModule,
        string partitionKey,
        string payload)
    {
        CommandId = commandId;
        Timestamp = timestamp;
        ScheduledSendTime = scheduledSendTime;
        CommandType = commandType;
        UserId = userId;
        RecipientModule = recipientModule;
        PartitionKey = partitionKey;
        Payload = payload;
    }

    public int Id { get; private set; }

    /// <summary>
    ///     Unique identifier
    /// </summary>
    public Guid CommandId { get; private set; }

    /// <summary>
    ///     Command timestamp generation
    /// </summary>
    public DateTime Timestamp { get; private set; }

    /// <summary>
    ///     Scheduled time of process
    /// </summary>
    public DateTime? ScheduledSendTime { get; private set; }

    /// <summary>
    ///     Friendly name of command type
    /// </summary>
    public string CommandType { get; private set; }

    /// <summary>
    ///     User ID context for command execution (optional for certain type of command)
    /// </summary>
    public int? UserId { get; private set; }

    /// <summary>
    ///     Recipient module name
    /// </summary>
    public string RecipientModule { get; private set; }

    /// <summary>
    ///     Partition key (Data Version of the Edition)
    /// </summary>
    public string PartitionKey { get; private set; }

    public MessageStatus CommandStatus { get; private set; }

    public DateTime? ReservedAt { get; private set; }

    /// <summary>
    ///     Reservation expiry time, after which the command can be reused or recovered.
    /// </summary>
    public DateTime? ReservedUntil { get; private set; }

    public DateTime? StartedAt { get; private set; }

    public DateTime? FinishedAt { get; private set; }

    public string? ErrorMessage { get; private set; }

    /// <summary>
    ///     JSON representation of the command
    /// </summary>
    public string Payload { get; private set; }

    /// <summary>
    ///     JSON of the handler's response, kept with the row while it is processed (not stored)
    /// </summary>
    public string? ResponseJson { get; internal set; }

    /// <summary>
    /// Only a row still in Pending can be enqueued; calling this twice throws because the second
    /// call finds it already Enqueued.
    /// </summary>
    public void EnqueueCommand()
    {
        ChangeCommandStatus(MessageStatus.Enqueued, MessageStatus.Pending);
    }

    /// <summary>
    /// Reserving requires Enqueued. ReservedUntil is the start time plus the span, e.g. 10:00:00
    /// plus 30 s gives 10:00:30.
    /// </summary>
    public void ReserveCommand(DateTime utcNow, TimeSpan reservationTime)
    {
        ChangeCommandStatus(MessageStatus.Reserved, MessageStatus.Enqueued);

        ReservedAt = utcNow;
        ReservedUntil = utcNow + reservationTime;
    }

    public void ProcessCommand(DateTime utcNow)
    {
        ChangeCommandStatus(MessageStatus.Processing, MessageStatus.Reserved);

        StartedAt = utcNow;
    }

    public void CompleteCommand(DateTime utcNow)
    {
        ChangeCommandStatus(MessageStatus.Completed, MessageStatus.Processing);

        FinishedAt = utcNow;
    }

    /// <summary>
    /// Failure is accepted from Reserved as well as Processing, so a reserved command can fail
    /// before it ever starts and keep a null StartedAt.
    /// </summary>
    public void FailCommand(DateTime utcNow, string errorMessage)
    {
        ChangeCommandStatus(MessageStatus.Failed, MessageStatus.Processing, MessageStatus.Reserved);

        FinishedAt = utcNow;
        ErrorMessage = errorMessage;
    }

    /// <summary>
    /// Returns a reserved or running command to the queue and clears every timing and error field,
    /// so the row looks freshly enqueued.
    /// </summary>
    public void ReenqueueCommand()
    {
        ChangeCommandStatus(MessageStatus.Enqueued, MessageStatus.Reserved, MessageStatus.Processing);

        // cleanup technical details
        ReservedAt = null;
        ReservedUntil = null;
        StartedAt = null;
        FinishedAt = null;
        ErrorMessage = null;
    }

    /// <summary>
    /// Changes only the expiry, not the status or ReservedAt, so it can be called in any state.
    /// </summary>
    public void UpdateReservationExpiry(DateTime reservedUntil)
    {
        ReservedUntil = reservedUntil;
    }

    /// <summary>
    /// Every transition goes through this guard; a status not in the allowed list throws and leaves
    /// all fields unchanged, because the timestamps are set only after it returns.
    /// </summary>
    private void ChangeCommandStatus(MessageStatus targetStatus, params MessageStatus[] validStatuses)
    {
        if (!validStatuses.Contains(CommandStatus))
            throw new InvalidOperationException(
                $"Cannot change command status from {CommandStatus} to {targetStatus}");

        CommandStatus = targetStatus;
    }

    /// <summary>
    /// Compiled only in DEBUG builds; any status outside the six known values throws.
    /// </summary>
    [Conditional("DEBUG")]
    private void AssertState()
    {
        switch (CommandStatus)
        {
            case MessageStatus.Pending:
            case MessageStatus.Enqueued:
            case MessageStatus.Reserved:
            case MessageStatus.Processing:
            case MessageStatus.Completed:
            case MessageStatus.Failed:
                return;

            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    // metadata for EF
    private CommandRow()
    {
    }
}
