/*
 * Builds a device text-search predicate. Each filled field among DisplayName, IpAddress and Type
 * becomes a substring test on that device property, and the tests are merged by
 * OrExpressionsAggregator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;
using Tallarel.SecurityDashboard.DomainModel.nVision;
using System.Linq.Expressions;

namespace Tallarel.SecurityDashboard.DomainModel.Filters.Devices
{
    public class DeviceSearchFilter : IFilter<Device>
    {
        private readonly TextSearchSettings<DeviceOnMapSearchSpecification> _search;

        public DeviceSearchFilter(TextSearchSettings<DeviceOnMapSearchSpecification> search)
        {
            _search = search;
        }

        public Expression<Func<Device, bool>> Filter
        {
            // Needs _search and its Fields to be non-null. When all three fields are null or
            // empty, it returns a predicate that accepts every device instead of aggregating an
            // empty list.
            get
            {
                var expressions = new List<Expression<Func<Device, bool>>>();

                if (!String.IsNullOrEmpty(_search.Fields.DisplayName))
                {
                    expressions.Add(BuildExpression(d => d.DisplayName, _search.Fields.DisplayName, _search.CaseSensitive));
                }

                if (!String.IsNullOrEmpty(_search.Fields.IpAddress))
                {
                    expressions.Add(BuildExpression(d => d.IpAddress, _search.Fields.IpAddress, _search.CaseSensitive));
                }

                if (!String.IsNullOrEmpty(_search.Fields.Type))
                {
                    expressions.Add(BuildExpression(d => d.Type, _search.Fields.Type, _search.CaseSensitive));
                }

                if (!expressions.Any())
                {
                    return u => true;
                }

                return new OrExpressionsAggregator<Device>(expressions).Aggregate();
            }
        }

        private Expression<Func<Device, bool>> BuildExpression(Expression<Func<Device, string>> selector, string filterString, bool caseSensitive)
        {
            Expression<Func<string, bool>> textTest = caseSensitive
                    ? s => s.Contains(filterString)
                    : (Expression<Func<string, bool>>)(s => s.ToLower().Contains(filterString.ToLower()));
            
            return new ExpressionInjector<Device, string, bool>(selector, textTest)
                .InjectExpression();
        }
    }
}
