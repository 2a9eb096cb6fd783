/*
 * Builds a name-substring predicate for Dashboard queries from text search settings, following the
 * case-sensitivity flag. It then passes the predicate list through OrExpressionsAggregator to get
 * the final expression.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Tallarel.SecurityDashboard.DomainModel.Filters.Dashboards
{
    public class DashboardTextSearchFilter: IFilter<Dashboard.Dashboard>
    {
        private readonly TextSearchSettings<DashboardTextSearchSpecification> _dashboardTextSearchSpecification;

        public DashboardTextSearchFilter(TextSearchSettings<DashboardTextSearchSpecification> dashboardTextSearchSpecification)
        {
            _dashboardTextSearchSpecification = dashboardTextSearchSpecification;
        }
        public  Expression<Func<Dashboard.Dashboard, bool>> Filter 
        { 
            // Rebuilt on every read from the settings held by reference, so changes to those
            // settings appear in the next read. The settings and their Fields must be non-null.
            get 
            {
                var expressions = new List<Expression<Func<Dashboard.Dashboard, bool>>>();
                if (!String.IsNullOrEmpty(_dashboardTextSearchSpecification.Fields.Name))
                {
                    // Case-insensitive matching lowers both sides, so a search for "Ops" matches a
                    // dashboard named "SecOps Board".
                    Expression<Func<Dashboard.Dashboard, bool>> exp = 
                        _dashboardTextSearchSpecification.CaseSensitive 
                        ? d => d.Name.Contains(_dashboardTextSearchSpecification.Fields.Name)
                        : (Expression<Func<Dashboard.Dashboard, bool>>)(d => d.Name.ToLower().Contains(_dashboardTextSearchSpecification.Fields.Name.ToLower()));
                    expressions.Add(exp);
                }

                return new OrExpressionsAggregator<Dashboard.Dashboard>(expressions).Aggregate(); 
            } 
        }
    }
}
