/*
 * Stores dashboards through an IDashboardContext and enforces their rules: a unique, non-empty
 * name among undeleted dashboards, a positive grid size, a unique share link, and an encrypted
 * share token stored with its RID. Deletion is soft, using the Deleted flag, and GetAll hides
 * deleted rows while Get does not. Update applies only the fields a DashboardUpdater marks as
 * changed. No method here saves changes to the store.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.SecurityDashboard.Cryptography;
using Tallarel.SecurityDashboard.Dashboard.Helpers;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Exceptions = Tallarel.nVision.Web.Exceptions;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class DashboardRepository :
        IDashboardRepository
    {
        private readonly IDashboardConfig _dashboardConfig;
        private readonly IDashboardContext _dashboardContext;
        private readonly DashboardHelper _dashboardHelper;
        private readonly ITokenService _tokenService;

        public DashboardRepository(
            DashboardHelper dashboardHelper,
            IDashboardConfig dashboardConfig,
            ILicenseRemoteModule licenseRemoteModule,
            ITokenService tokenService,
            IDashboardContext dashboardContext)
        {
            _dashboardContext = dashboardContext;
            _dashboardHelper = dashboardHelper;
            _dashboardConfig = dashboardConfig;
            _tokenService = tokenService;
        }

        public void Add(DomainModel.Dashboard.Dashboard newEntity)
        {
            // Uniqueness is checked before the empty-name check and only against undeleted
            // dashboards, so the name of a deleted dashboard can be reused.
            Require.IsFalse(_dashboardContext.Dashboards
                .Any(d => newEntity.Name == d.Name && !d.Deleted), () =>
                new Exceptions.ArgumentNullException<DomainModel.Dashboard.Dashboard>(
                    "Dashboard name must be unique"));

            Require.NotEmpty(newEntity.Name, () =>
                new Exceptions.ArgumentNullException<DomainModel.Dashboard.Dashboard>(
                    "Dashboard name is null or empty"));

            // Both grid dimensions must be at least 1; zero or negative values throw.
            Require.GreaterThenZero(newEntity.GridColumns, () =>
                new Exceptions.ArgumentNullException<DomainModel.Dashboard.Dashboard>(
                    "Grid height is 0 or less"));

            Require.GreaterThenZero(newEntity.GridRows, () =>
                new Exceptions.ArgumentNullException<DomainModel.Dashboard.Dashboard>(
                    "Grid width is 0 or less"));

            string link;
            // Keeps generating links until none matches any existing dashboard, deleted ones
            // included, because this query does not filter on Deleted.
            do
            {
                link = _dashboardHelper.GenerateLink();
            } while (_dashboardContext.Dashboards.Any(x => x.ShareLink == link));

            newEntity.ShareLink = link;

            var token = _dashboardHelper.GenerateToken();
            var tokenRID = string.Empty;
            // Encrypt returns the ciphertext and outputs an RID, and both are stored on the
            // entity.
            var encToken = _tokenService.Encrypt(out tokenRID, token);
            newEntity.ShareToken = encToken;
            newEntity.ShareTokenRID = tokenRID;

            _dashboardContext.Dashboards.Add(newEntity);
        }

        public void Delete(Guid pkey)
        {
            // Throws unless some other undeleted dashboard exists. For example, with one dashboard
            // left, Any(x.Id != pkey) is false, so the call fails.
            Require.IsFalse(!GetAll().Any(x => x.Id != pkey), () =>
                new Exceptions.ArgumentNullException<DomainModel.Dashboard.Dashboard>(
                    "Dashboard is last and cannot be deleted"));

            // Soft delete: the row stays and GetAll filters it out. An unknown id throws
            // NotFoundException from Get.
            Get(pkey).Deleted = true;
        }

        public void DeleteSession(Guid sessionId)
        {
            // The cast throws if the context does not also implement
            // IDashboardAuthenticationContext; an unknown session id is ignored.
            var context = (IDashboardAuthenticationContext)_dashboardContext;
            var session = context.SharedDashboardSessions
                .FirstOrDefault(s => s.Id == sessionId);
            if (session != null) context.SharedDashboardSessions.Remove(session);
        }

        public DomainModel.Dashboard.Dashboard Get(Guid pkey)
        {
            // Deleted dashboards are still returned here, and SingleOrDefault throws if more than
            // one row has the id.
            var result = _dashboardContext.Dashboards.SingleOrDefault(x => x.Id == pkey);
            if (result == null)
            {
                throw new Exceptions.NotFoundException<DomainModel.Dashboard.Dashboard>(pkey);
            }
            return result;
        }

        public IQueryable<DomainModel.Dashboard.Dashboard> GetAll()
        {
            return _dashboardContext.Dashboards.Where(x => !x.Deleted);
        }


        public SharedDashboardSession GetSession(Guid sessionId)
        {
            var context = (IDashboardAuthenticationContext)_dashboardContext;
            return context.SharedDashboardSessions.FirstOrDefault(s => s.Id == sessionId);
        }

        public void Update(DashboardUpdater updater)
        {
            var dashboard = Get(updater.Id);

            if (updater.Name.NeedsUpdate)
            {
                // The dashboard itself is excluded, so keeping its current name passes.
                Require.IsFalse(_dashboardContext.Dashboards
                    .Any(d => d.Name == updater.Name.NewValue && !d.Deleted && d.Id != updater.Id), () =>
                    new Exceptions.ArgumentNullException<DomainModel.Dashboard.Dashboard>(
                        "Dashboard name must be unique"));
                dashboard.Name = updater.Name.NewValue;
            }

            if (updater.SharePassword.NeedsUpdate)
            {
                var pass = updater.SharePassword.NewValue;
                // The length must be strictly below MaxLengthSharePassword: with a limit of 20, a
                // 19-character password passes and a 20-character one throws.
                Require.IsTrue(pass.Length < _dashboardConfig.MaxLengthSharePassword, () =>
                    new Exceptions.ArgumentNullException<DomainModel.Dashboard.Dashboard>(
                        "Token is too short"));
                var tokenRID = string.Empty;
                // The password replaces the share token and RID and is encrypted the same way as
                // in Add.
                var encToken = _tokenService.Encrypt(out tokenRID, pass);
                dashboard.ShareToken = encToken;
                dashboard.ShareTokenRID = tokenRID;
            }

            // Columns and rows are copied only when their updaters are flagged.
            if (updater.Columns.NeedsUpdate)
            {
                dashboard.GridColumns = updater.Columns;
            }

            if (updater.Rows.NeedsUpdate)
            {
                dashboard.GridRows = updater.Rows;
            }
        }
    }
}
