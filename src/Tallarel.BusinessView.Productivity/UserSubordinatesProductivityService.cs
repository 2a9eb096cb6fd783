/*
 * Builds productivity data for the subordinates of a supervisor over a date range. Both methods
 * load the supervisor, collect subordinate ids, convert the range bounds to UTC and fetch per-user
 * data from IProductivityServiceCore. The list method can then filter and sort the rows in memory.
 * The summary method adds every subordinate's figures into one ProductivitySummary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.DomainModel.Productivity;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.BusinessView.Productivity
{
    public class UserSubordinatesProductivityService : IUserSubordinatesProductivityService
    {
        private readonly ILocalUserRepository _localUserRepository;
        private readonly IProductivityServiceCore _productivityServiceCore;

        public UserSubordinatesProductivityService(ILocalUserRepository localUserRepository, IProductivityServiceCore productivityServiceCore)
        {
            _localUserRepository = localUserRepository;
            _productivityServiceCore = productivityServiceCore;
        }

        public async Task<IList<UserProductivitySummary>> GetSubordinatesProductivity(int idUserSupervisor, DateTimeOffset from, DateTimeOffset to, IEnumerable<IFilter<UserProductivitySummary>> filters, IOrder<UserProductivitySummary> order)
        {
            var fromUtcDate = from.UtcDateTime;
            var toUtcDate = to.UtcDateTime;

            // The supervisor is loaded by id. Its AllSubordinates collection supplies the ids of
            // the users to report on.
            var supervisor = _localUserRepository.Get(idUserSupervisor);

            // Intersect keeps only subordinate ids that also appear among the repository's users,
            // and it drops duplicate ids.
            var subordinatesIds = supervisor.AllSubordinates
                                            .Select(s => s.SubordinateId)
                                            .Intersect(_localUserRepository.GetAll().Select(u => u.Id))
                                            .ToList(); //all local subordinates, except domain supervisors

            // The first argument is the string s1 followed by the supervisor id. The summary
            // method passes s2 instead, so the two methods never send the same string for one
            // supervisor.
            var userProductivity = await _productivityServiceCore.GetUsersProductivityDataInDateRange($"s1{idUserSupervisor}",
                                                                                                      subordinatesIds,
                                                                                                      fromUtcDate,
                                                                                                      toUtcDate);

            // When both filters and order are null, the core result is returned as it came, with
            // no extra copy.
            if (filters != null || order != null)
            {
                var users = userProductivity.AsQueryable();

                if (filters != null)
                {
                    // Each filter adds another Where, so a row must pass all of them. An empty
                    // filter sequence leaves the rows unchanged.
                    users = filters.Aggregate(users, (current, filter) => current.Where(filter.Filter));
                }

                if (order != null)
                {
                    users = order.Order(users);
                }

                // This materializes the filtered and ordered query back into the list that is
                // returned.
                userProductivity = users.ToList();
            }

            return userProductivity;
        }

        public async Task<ProductivitySummary> GetSubordinatesProductivitySummary(int idUserSupervisor, DateTimeOffset from, DateTimeOffset to)
        {
            var fromUtcDate = from.UtcDateTime;
            var toUtcDate = to.UtcDateTime;

            var supervisor = _localUserRepository.Get(idUserSupervisor);

            // A supervisor with no subordinates gets an empty ProductivitySummary without calling
            // the core service. Unlike the list method, these ids are not intersected with the
            // repository's users.
            if (supervisor.AllSubordinates.Any())
            {
                var subordinatesIds = supervisor.AllSubordinates.ToList().Select(s => s.SubordinateId).ToList();

                var userProductivity = await _productivityServiceCore.GetUsersProductivityDataInDateRange($"s2{idUserSupervisor}",
                                                                                                          subordinatesIds,
                                                                                                          fromUtcDate,
                                                                                                          toUtcDate);
                if (userProductivity.Any())
                {
                    // Grouping on the constant 1 puts every row in one group, so each Sum covers
                    // all subordinates. The index is productive time divided by activity time. For
                    // example, 300 divided by 600 gives 0.5. Zero activity gives 0 instead of
                    // dividing by zero.
                    return userProductivity.GroupBy(u => 1).Select(u => new ProductivitySummary { ProductiveTime = u.Sum(a => a.ProductiveTime),
                                                                                                  UnProductiveTime = u.Sum(a => a.UnProductiveTime),
                                                                                                  NeutralTime = u.Sum(a => a.NeutralTime),
                                                                                                  ActivityTime = u.Sum(a => a.ActivityTime),
                                                                                                  AwayTime = u.Sum(a => a.AwayTime),
                                                                                                  ProductivityIndex = u.Sum(a => a.ActivityTime) == 0 ? 0 : (double) u.Sum(a => a.ProductiveTime) /  u.Sum(a => a.ActivityTime),
                                                                                                  TotalWorkTime = u.Sum(a => a.TotalWorkTime) })
                                                   .First();
                }
            }

            // This is also returned when the core service returns no rows, so callers always get a
            // summary object.
            return new ProductivitySummary();
        }                                                                  
    }
}
