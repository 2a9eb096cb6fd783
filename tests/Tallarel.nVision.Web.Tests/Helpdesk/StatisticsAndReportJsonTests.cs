/*
 * Tests two stores of statistics. The first is the Windsor-installed statistics context, where the
 * data the job stores and the data readers get are separate copies. The second is the JSON
 * serializer, which keeps type names in stored report results and strips them, in camel case, when
 * handing results out.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Helpdesk.DomainModel.Statistics;
using Tallarel.Helpdesk.JsonSerialization;
using Tallarel.HelpDesk.Statistics;
using Tallarel.nVision.Web.DomainCore.Logging;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The statistics job hands its numbers to nVision's Courier call through the statistics
    /// context; stored report results read back as the type they were.
    /// </summary>
    public class StatisticsAndReportJsonTests
    {
        [Fact]
        public void StatisticsStoredByTheJob_AreReadByTheCourierCall_AsACopy()
        {
            using (var container = new WindsorContainer())
            {
                // A logger factory is registered by hand; the two installers supply the
                // IStatisticsRepository and IGetStatisticsData resolved below.
                container.Register(Component.For<ILoggerFactory>().ImplementedBy<NLogLoggerFactory>());
                container.Install(new Tallarel.Helpdesk.StatisticsContext.CastleWindsor.Installer(),
                    new Tallarel.HelpDesk.Statistics.CastleWindsor.Installer());
                var computed = new StatisticsData();
                computed.Db.Tickets.AddOrSetValue("deleted_tickets", 3);

                // Storing takes a copy: changing the caller's object to 4 afterwards, and a read
                // copy to 5, leaves the stored 3 untouched.
                container.Resolve<IStatisticsRepository>().SetStatisticsData(computed);
                computed.Db.Tickets.AddOrSetValue("deleted_tickets", 4);
                var read = container.Resolve<IGetStatisticsData>().GetStatisticsData();
                read.Db.Tickets.AddOrSetValue("deleted_tickets", 5);

                Assert.Equal(3, container.Resolve<IGetStatisticsData>().GetStatisticsData().Db.Tickets["deleted_tickets"]);
            }
        }

        [Fact]
        public void ReportResult_StoredWithTypes_ReadsBackAsItsType_AndIsHandedOutCleanInCamelCase()
        {
            var serializer = new JsonObjectSerializer();
            var result = new StatisticsData();
            result.Db.Users.AddOrSetValue("unique_ticket_requesters", 2);

            // SerializeWithTypes embeds the type name, which lets Deserialize<object> rebuild a
            // StatisticsData instead of a plain JSON object.
            var stored = serializer.SerializeWithTypes(result);
            var read = serializer.Deserialize<object>(stored);

            Assert.IsType<StatisticsData>(read);
            // The clean form has no type names and camel-cased property names. Dictionary keys
            // such as unique_ticket_requesters keep their spelling, and empty groups appear as {}.
            Assert.Equal("{\"db\":{\"count\":{},\"users\":{\"unique_ticket_requesters\":2},\"tickets\":{},\"ticketEvents\":{}}}", serializer.SerializeClean(read));
        }
    }
}
