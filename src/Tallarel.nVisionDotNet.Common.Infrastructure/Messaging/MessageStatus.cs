namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;

/// <summary>
/// Order follows the processing lifecycle; Completed and Failed are the end states.
/// </summary>
public enum MessageStatus
{
    /// <summary>The message is waiting for partition-key based queue assignment.</summary>
    Pending,

    /// <summary>The message is assigned to a shard queue and waiting for background processing.</summary>
    Enqueued,

    /// <summary>The message is reserved by a worker and waiting for a processor slot and execution to begin.</summary>
    Reserved,

    /// <summary>The message processing has started.</summary>
    Processing,

    /// <summary>The message was processed successfully.</summary>
    Completed,

    /// <summary>The message processing failed.</summary>
    Failed,
}
