/*
 * Request parameters for a ticket activity report: a date window, a time zone name, a report type,
 * and users chosen by AllUsers or by UserIds.
 */
using System.Collections.Generic;
using System;
namespace Tallarel.Helpdesk.RestModels.Resources.Reports
{
    public class TicketActivityParameters
    {
        public bool AllUsers { get; set; }
        
        public DateTime EndDate { get; set; }
        
        public string ReportType { get; set; }
        
        public DateTime StartDate { get; set; }
        
        /// <summary>
        /// This is a plain string, not a System.TimeZoneInfo instance.
        /// </summary>
        public string TimeZoneInfo { get; set; }
        
        public List<int> UserIds { get; set; }
    }
}
