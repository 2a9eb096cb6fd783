/*
 * Pairs a dashboard Guid with a session id held as a string.
 */
using System;

namespace Tallarel.SecurityDashboard.DomainModel.Dashboard
{
    public class DashboardAuthentication
    {
        public Guid IdDashboard { get; set; }
        public string IdSession { get; set; }
    }
}
