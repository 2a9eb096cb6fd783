/*
 * Read-only description of an absence: its id, start and end dates, and the UserDto of the
 * replacement user, all required at construction.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

public class OngoingAbsenceDto
{
    public required Guid AbsenceId { get; init; }

    public required DateTime AbsenceStartDate { get; init; }

    public required DateTime AbsenceEndDate { get; init; }

    public required UserDto Replacement { get; init; }
}
