/*
 * Describes an absence by its id and its start and end dates, with an optional replacement user.
 */
using System;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class OngoingAbsenceDto
{
    public required Guid AbsenceId { get; set; }

    public required DateTime AbsenceEndDate { get; init; }

    public required DateTime AbsenceStartDate { get; init; }

    public required UserDto? Replacement { get; set; }
}
