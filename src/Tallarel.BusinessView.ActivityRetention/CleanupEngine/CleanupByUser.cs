/*
 * Deletes one user's activity through the database function CleanupActivityByUser. First it checks
 * the parameter type, that a user id is present, and that the id is among the users returned by
 * GetAllWithDeleted. The query runs through RunDeleteWithOwnTimeout, which sets a 20-minute (1200
 * s) timeout for this call only and then puts the earlier timeout back, even if the query throws.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.BusinessView.DataContext;
using Tallarel.BusinessView.Domain.Interface.Users;
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.BusinessView.ActivityRetention.CleanupEngine
{
    public sealed class CleanupByUser : CleanupStrategy, ICleanupStrategy
    {
        private const string CleanDbFunctionQuery = "SELECT businessview.CleanupActivityByUser({0})";
        private readonly RdbmsDataContext _businessViewContext;
        private readonly ILocalUserRepository _localUserRepository;

        public CleanupByUser(RdbmsDataContext businessViewContext, ILocalUserRepository localUserRepository)
        {
            _businessViewContext = businessViewContext;
            _localUserRepository = localUserRepository;
        }

        public CleanupType CleanupType => CleanupType.ByUser;

        public int Cleanup(CleanupParameter cleanupParameter)
        {
            Require.IsTrue<ArgumentException<CleanupType>>(cleanupParameter.CleanupType == CleanupType.ByUser, () =>
                new ArgumentException<CleanupType>("Type of clean parameter should by byUser"));
            Require.IsTrue<ArgumentException<DateTime>>(cleanupParameter.UserId.HasValue, () =>
                new ArgumentException<DateTime>("UserId is null"));
            // The existence check runs before any delete, so an unknown id fails without calling
            // the database function.
            Require.IsTrue<ArgumentException<int>>(CheckIfUserExist(cleanupParameter.UserId.Value), () =>
                new ArgumentException<int>($"User with id {cleanupParameter.UserId.Value} is not valid"));

            return RunDeleteWithOwnTimeout(_businessViewContext.Database, cleanupParameter);
        }

        protected override void PrepareForLongTermQuery()
        {
            _businessViewContext.Database.CommandTimeout = (int) TimeSpan.FromMinutes(20).TotalSeconds;
        }

        protected override int RunDeleteByDbFunction(CleanupParameter cleanupParameter)
        {
            // FirstOrDefault gives 0 when the function returns no row.
            return _businessViewContext.Database
                .SqlQuery<int>(CleanDbFunctionQuery, cleanupParameter.UserId.Value)
                .FirstOrDefault();
        }

        private bool CheckIfUserExist(int userId)
        {
            // Any stops at the first matching id. An id that matches no returned user gives false,
            // which fails the check in Cleanup.
            return _localUserRepository.GetAllWithDeleted().Any(x => x.Id == userId);
        }
    }
}
