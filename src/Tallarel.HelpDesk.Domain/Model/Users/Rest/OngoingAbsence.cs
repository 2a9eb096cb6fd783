/*
 * REST shape of a user's current absence: its id as a string, its start and end times, and the
 * replacement user.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.HelpDesk.Domain.Model.Users.Rest;

public class OngoingAbsence
{
    [Required]
    public DateTime AbsenceEndDate { get; set; }

    [Required]
    public string AbsenceId { get; set; }

    [Required]
    public DateTime AbsenceStartDate { get; set; }

    [Required]
    public User Replacement { get; set; }
}
