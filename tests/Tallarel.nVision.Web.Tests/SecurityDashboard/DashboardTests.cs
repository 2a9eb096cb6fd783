/*
 * Checks the security dashboard's grid, widget, licence and sharing rules against a database from
 * the SecurityDashboardDatabase class fixture. xUnit creates that fixture once per test class and
 * shares it across the class's tests. Each test opens its own SecurityDashboardModule and creates
 * dashboards under its own names. It adds widgets through AddWidget, which saves at once, then
 * calls a service, repository or converter and saves. It reads back with AsNoTracking, so
 * assertions see stored rows rather than tracked entities.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Dashboard;
using Tallarel.Vision.Web.PropertyUpdater;
using Tallarel.SecurityDashboard.DomainModel.Dashboard;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.Network;
using Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime;
using Tallarel.SecurityDashboard.RestModelConverters.Widgets;
using Tallarel.SecurityDashboard.RestModelConverters.Widgets.SmartTime;
using Tallarel.SecurityDashboard.RestModels.Widget;
using Tallarel.SecurityDashboard.RestModels.Widget.SmartTime;
using Tallarel.SecurityDashboard.Shared.Network;
using Xunit;
using Dashboard = Tallarel.SecurityDashboard.DomainModel.Dashboard.Dashboard;
using ProductivityRankingWidget = Tallarel.SecurityDashboard.DomainModel.Dashboard.SmartTime.ProductivityRankingWidget;

namespace Tallarel.nVision.Web.Tests.SecurityDashboard
{
    /// <summary>
    /// Dashboards and their grid through the dashboard service and repositories; sharing through
    /// the share repository and the shared-dashboard sign-in.
    /// </summary>
    public class DashboardTests : IClassFixture<SecurityDashboardDatabase>
    {
        /// <summary>
        /// Shared by every test in the class, so tests pick out rows by their own dashboard's Id
        /// rather than counting the whole table.
        /// </summary>
        private readonly SecurityDashboardDatabase _database;

        public DashboardTests(SecurityDashboardDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void DeletingAColumnRemovesItsWidgetsAndShiftsTheOnesOnItsRight()
        {
            using (var module = new SecurityDashboardModule(_database))
            {
                // Five columns, with widgets at columns 0, 1 and 3, all in row 0.
                var dashboard = module.NewDashboard("grid", columns: 5);
                var left = AddWidget(module, dashboard, column: 0);
                // The assertions below expect this widget, starting at column 1, to be removed
                // together with column 2.
                var covering = AddWidget(module, dashboard, column: 1);
                var right = AddWidget(module, dashboard, column: 3);

                // Deleting column 2 of 5: the widget at column 3 moves to 2, the one at column 0
                // stays, and GridColumns goes from 5 to 4.
                module.Service.DeleteColumn(dashboard.Id, 2);
                module.Context.SaveChanges();

                var widgets = module.Context.Widgets.AsNoTracking().Where(w => w.Dashboard.Id == dashboard.Id).ToDictionary(w => w.Id, w => w.Column);
                Assert.Equal(new[] { left.Id, right.Id }.OrderBy(id => id), widgets.Keys.OrderBy(id => id));
                Assert.Equal(2, widgets[right.Id]);
                Assert.Equal(4, module.Context.Dashboards.AsNoTracking().Single(d => d.Id == dashboard.Id).GridColumns);
                // A one-column dashboard cannot lose its only column: DeleteColumn throws
                // ArgumentException<int>.
                Assert.Throws<ArgumentException<int>>(() => module.Service.DeleteColumn(module.NewDashboard("narrow", columns: 1).Id, 0));
            }
        }

        [Fact]
        public void AWidgetMovesOnlyOntoFreeCellsOfTheGrid()
        {
            using (var module = new SecurityDashboardModule(_database))
            {
                // A 4 by 4 grid with widgets starting at (0,0) and (2,0).
                var dashboard = module.NewDashboard("moves", columns: 4, rows: 4);
                AddWidget(module, dashboard, column: 0);
                var moved = AddWidget(module, dashboard, column: 2);

                // The updater sets both Column and Row; after saving, the moved widget is stored
                // at column 1, row 2.
                module.Widgets.Update(new WidgetPositionUpdater(moved.Id) { Column = PropertyUpdater<int>.Update(1), Row = PropertyUpdater<int>.Update(2) });
                module.Context.SaveChanges();

                var position = module.Context.Widgets.AsNoTracking().Where(w => w.Id == moved.Id).Select(w => new { w.Column, w.Row }).Single();
                Assert.Equal(new { Column = 1, Row = 2 }, position);
                // Setting only Row to 1 keeps the stored column 1; this target is refused with
                // ArgumentException<Widget>.
                Assert.Throws<ArgumentException<Widget>>(() => module.Widgets.Update(new WidgetPositionUpdater(moved.Id) { Row = PropertyUpdater<int>.Update(1) }));
            }
        }

        [Fact]
        public void ABatchOfMovesPutsNoTwoWidgetsIntoOneCell()
        {
            using (var module = new SecurityDashboardModule(_database))
            {
                var dashboard = module.NewDashboard("batch", columns: 4, rows: 4);
                var first = AddWidget(module, dashboard, column: 0);
                var second = AddWidget(module, dashboard, column: 1);
                // The batch converter takes the widget repository and a converter for single
                // moves.
                var converter = new MultiWidgetPositionUpdateConverter(module.Widgets, new WidgetPositionUpdateConverter(module.Widgets));

                // Moves to (2,2) and (3,2) use different cells, so both yield updates.
                Assert.Equal(2, converter.Convert(new[] { new WidgetPositionUpdate { Id = first.Id, Column = 2, Row = 2 }, new WidgetPositionUpdate { Id = second.Id, Column = 3, Row = 2 } }).Count);
                // Two moves into the same cell (2,2) are refused with
                // ArgumentException<MultiWidgetPositionUpdate>.
                Assert.Throws<ArgumentException<MultiWidgetPositionUpdate>>(() => converter.Convert(new[]
                {
                    new WidgetPositionUpdate { Id = first.Id, Column = 2, Row = 2 }, new WidgetPositionUpdate { Id = second.Id, Column = 2, Row = 2 }
                }));
            }
        }

        [Fact]
        public void ARankingUpdateWithoutAGroupKeepsTheStoredGroup()
        {
            using (var module = new SecurityDashboardModule(_database))
            {
                // The stored group starts at 7.
                var widget = new ProductivityRankingWidget { Dashboard = module.NewDashboard("ranking"), GroupId = 7 };
                module.Widgets.Add(widget);
                module.Context.SaveChanges();

                // The update carries a label and a sorting order but no group.
                module.Widgets.Update(new ProductivityRankingWidgetUpdateConverter(module.Widgets).Convert(widget.Id,
                    new UpdateProductivityRankingWidget { Label = "renamed", ProductivitySorting = ProductivitySortingOrder.Desc }));
                module.Context.SaveChanges();

                var stored = module.Context.Widgets.AsNoTracking().OfType<ProductivityRankingWidget>().Single(w => w.Id == widget.Id);
                // After saving, the new label and Desc sorting are stored and GroupId is still 7.
                Assert.Equal(("renamed", 7, ProductivitySortingOrder.Desc), (stored.Label, stored.GroupId, stored.ProductivitySorting));
            }
        }

        [Fact]
        public void ASharedDashboardOpensWithItsTokenWhileSharingIsOn()
        {
            using (var module = new SecurityDashboardModule(_database))
            {
                var dashboard = module.NewDashboard("shared");
                // Sharing with a null first argument is refused with ArgumentException<Dashboard>;
                // sharing with true and token42 is then saved.
                Assert.Throws<ArgumentException<Dashboard>>(() => module.Sharing.ShareDashboard(dashboard, null, "ab-12"));
                module.Sharing.ShareDashboard(dashboard, true, "token42");
                module.Context.SaveChanges();

                // The right token by the dashboard's ShareLink, with no session, returns the
                // dashboard's Id and a session id that leads back to the same dashboard.
                var signedIn = module.SharedAuthentication.Authenticate(dashboard.ShareLink, "token42", null);
                module.Context.SaveChanges();

                Assert.Equal(dashboard.Id, signedIn.IdDashboard);
                Assert.Equal(dashboard.Id, module.SharedAuthentication.GetCurrentSession(signedIn.IdSession).Dashboard.Id);
                // A wrong token gives UnauthorizedException.
                Assert.Throws<UnauthorizedException>(() => module.SharedAuthentication.Authenticate(dashboard.ShareLink, "token43", null));

                // With sharing off, even the right token with an existing session fails with
                // ForbiddenException.
                module.Sharing.ShareDashboard(dashboard, false, null);
                module.Context.SaveChanges();
                Assert.Throws<ForbiddenException>(() => module.SharedAuthentication.Authenticate(dashboard.ShareLink, "token42", signedIn.IdSession));
            }
        }

        /// <summary>
        /// Places an events viewer widget at the given cell with an empty importance array and
        /// saves at once, so the returned widget is already stored when the caller moves or counts
        /// it.
        /// </summary>
        internal static Widget AddWidget(SecurityDashboardModule module, Dashboard dashboard, int column, int row = 0)
        {
            var widget = new EventsViewerWidget { Dashboard = dashboard, Column = column, Row = row, IncludedEventImportances = new EventImportance[0] };
            module.Widgets.Add(widget);
            module.Context.SaveChanges();
            return widget;
        }
    }

    /// <summary>A freemium nVision licence without a service agreement, on a database of its own.</summary>
    public class DashboardLicenceTests : IClassFixture<SecurityDashboardDatabase>
    {
        private readonly SecurityDashboardDatabase _database;

        public DashboardLicenceTests(SecurityDashboardDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void AFreemiumLicenceCreatesNoDashboardAndLocksAllButTheOldestAndItsFirstThreeWidgets()
        {
            using (var module = new SecurityDashboardModule(_database))
            {
                // Under this fixture, adding a dashboard through the service throws
                // ArgumentNullException<Dashboard>, and no row named freemium is stored.
                Assert.Throws<ArgumentNullException<Dashboard>>(() => module.Service.Add(new Dashboard("freemium")));
                Assert.False(module.Context.Dashboards.Any(d => d.Name == "freemium"));

                var oldest = module.NewDashboard("oldest");
                // Set far back so this dashboard is the oldest one here.
                oldest.CreationDate = new DateTime(2000, 1, 1);
                // Three widgets in row 0 at columns 0 to 2; a fourth follows at column 0, row 2.
                for (var column = 0; column < 3; column++)
                {
                    DashboardTests.AddWidget(module, oldest, column, row: 0);
                }

                DashboardTests.AddWidget(module, oldest, column: 0, row: 2);
                var newer = module.NewDashboard("newer");

                // After the licence change and a save, oldest stays unlocked, newer is locked, and
                // one of oldest's four widgets is locked.
                module.Service.LicenseChanged();
                module.Context.SaveChanges();

                Assert.False(module.Context.Dashboards.AsNoTracking().Single(d => d.Id == oldest.Id).Locked);
                Assert.True(module.Context.Dashboards.AsNoTracking().Single(d => d.Id == newer.Id).Locked);
                Assert.Equal(1, module.Context.Widgets.AsNoTracking().Count(w => w.Dashboard.Id == oldest.Id && w.Locked));
            }
        }
    }
}
