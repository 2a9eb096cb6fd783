/*
 * Seeds a fresh database with one default dashboard and two widgets after migrations have run.
 * Initialize first checks whether any dashboard exists. Only when none does, it builds a dashboard
 * with a translated name, a generated share link and an encrypted share token, with the token's
 * RID stored beside it, and then adds two widgets that reference it. SaveChanges runs on every
 * call, whether or not anything was seeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Core.Domain.Model;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.SecurityDashboard.Cryptography;
using Tallarel.SecurityDashboard.Dashboard.Helpers;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Users;

namespace Tallarel.SecurityDashboard.DataContext
{
    public class SecurityDashboardDbInitializer : IDataInitializer
    {
        private readonly DashboardHelper _dashboardHelper;
        private readonly RdbmsDataContext _dataContext;
        private readonly ITokenService _tokenService;
        private readonly ITranslationService _translationService;

        public SecurityDashboardDbInitializer(RdbmsDataContext dataContext, IRdbmsConfig config, DashboardHelper dashboardHelper, IPasswordService passwordHasher,ITranslationServiceProvider translationServiceProvider, ITokenService tokenService, ILoggerFactory logger)
        {
            _dataContext = dataContext;
            _dashboardHelper = dashboardHelper;
            // The translation service is fetched once here and reused by Initialize.
            _translationService = translationServiceProvider.GetTranslationService();
            _tokenService = tokenService;
        }

        public void Initialize(IList<string> migrations)
        {
            // Because of this check, seeding happens once: any later call finds the dashboard and
            // adds nothing.
            if (!_dataContext.Dashboards.Any())
            {
                // The translated name is read by blocking on the task's Result.
                var dashboard = new DomainModel.Dashboard.Dashboard
                {
                    Name = _translationService.GetTranslation("InitialMigration.DefaultDashboardName").Result,
                    ShareLink = _dashboardHelper.GenerateLink()

                };
                string rid;
                // Encrypt returns the ciphertext and, through rid, a second value; both are stored
                // on the dashboard together.
                string encString = _tokenService.Encrypt(out rid, _dashboardHelper.GenerateToken());
                dashboard.ShareToken = encString;
                dashboard.ShareTokenRID = rid;

                // The dashboard and the widgets that reference it are added to the context
                // together, so one SaveChanges inserts them with their links filled in.
                _dataContext.Dashboards.Add(dashboard);

                // Both widgets go in column 0, the events viewer at row 0 and the website visits
                // ranking at row 2.
                _dataContext.Widgets.Add(new EventsViewerWidget
                {
                    Dashboard = dashboard,
                    Column = 0,
                    Row = 0,
                });
                _dataContext.Widgets.Add(new WebsitesVisitsRankingWidget
                {
                    Dashboard = dashboard,
                    Column = 0,
                    Row = 2,
                    GroupId = String.Empty,
                    GroupType = "ATLAS"
                });
            }
            // This also runs when the dashboard check found existing data, in which case only
            // changes already pending on the context are saved.
            _dataContext.SaveChanges();
        }
    }
}
