/*
 * Full detail view of one script execution: the script, its version, category, device and
 * executing user, timing, status, captured output and a required array of timestamped errors.
 * RawErrors is skipped by System.Text.Json serialisation, so it can be set on the object without
 * appearing in serialised output.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using System;
using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptExecutionDto
{
    public required Guid Id { get; init; }
    
    public required Guid ExecutionGroupId { get; init; }
    
    public required ScriptSimpleDto Script { get; init; }

    public required VersionMetadata ScriptVersion { get; init; }

    public required ScriptCategorySimpleDto ScriptCategory { get; init; }
    
    public required DeviceDto Device { get; init; }
    
    public required UserDto ExecutedBy { get; init; }

    public required DateTime CreatedDate { get; init; }

    /// <summary>
    /// Required yet nullable, so whoever creates this object must set it explicitly, even when the
    /// value is null.
    /// </summary>
    public required DateTime? FinishedDate { get; init; }

    public required ScriptExecutionStatus Status { get; init; }

    public required string StandardOutput { get; init; }

    public required bool StandardOutputTrimmed { get; init; }

    public required ScriptExecutionErrorModel[] Errors { get; init; }

    public required ScriptExecutionErrorCode? FailureErrorCode { get; init; }

    public required string? FailureReason { get; init; }

    [JsonIgnore]
    public String? RawErrors { get; init; }
}
