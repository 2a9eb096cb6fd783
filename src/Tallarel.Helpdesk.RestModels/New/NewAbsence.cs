/*
 * Property bag for an absence: start and end dates, a replacement user id and a color string.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.New
{
    public class NewAbsence
    {
        public string Color { get; set; }
        public DateTime EndDate { get; set; }
        public int ReplacementUserId { get; set; }
        public DateTime StartDate { get; set; }
    }
}
