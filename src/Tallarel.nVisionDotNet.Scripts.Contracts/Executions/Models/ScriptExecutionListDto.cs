/*
 * List row for a single execution. It matches the detail DTO's script, version, category, device,
 * user, timing, status and output fields, but reports errors only as ErrorCount and leaves out the
 * error entries and the raw error text.
 */
using Tallarel.nVisionDotNet.Scripts.Contracts.Categories.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Interoperability.Models;
using Tallarel.nVisionDotNet.Scripts.Contracts.Scripts.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using System;

namespace Tallarel.nVisionDotNet.Scripts.Contracts.Executions.Models;

public class ScriptExecutionListDto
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
    /// Required but nullable, so it must be assigned even when it is null. The same holds for
    /// FailureErrorCode and FailureReason.
    /// </summary>
    public required DateTime? FinishedDate { get; init; }

    public required ScriptExecutionStatus Status { get; init; }
    
    public required String StandardOutput { get; init; }
    
    public required bool StandardOutputTrimmed { get; init; }
    
    public required int ErrorCount { get; init; }

    public required ScriptExecutionErrorCode? FailureErrorCode { get; init; }

    public required String? FailureReason { get; init; }
}
