/*
 * Tests how request models become domain objects through the Helpdesk REST converters. It covers
 * an automation resolved from a Windsor container built by the full converter installer,
 * automation actions and e-mail receivers read from JSON, report parameters, custom views and new
 * tickets. Converters are built by hand, with their dependencies replaced by Castle DynamicProxy
 * interface proxies from Fake. The Answer interceptor behind each proxy returns what a per-test
 * function gives, else the return type's default. In the container test, FakeLoader plays the same
 * role, handing Windsor a no-answer proxy for any interface nothing else registers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Castle.MicroKernel;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers;
using Castle.Windsor;
using Newtonsoft.Json;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CustomFiltering.Configuration;
using Tallarel.Helpdesk.DevicesAndDepartments.Departments;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.ViewConditions.Operators;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.RestApi.Serialization.Automation;
using Tallarel.Helpdesk.RestModelConverters;
using Tallarel.Helpdesk.RestModelConverters.Automations;
using Tallarel.Helpdesk.RestModelConverters.CastleWindsor;
using Tallarel.Helpdesk.RestModelConverters.CustomFiltering;
using Tallarel.Helpdesk.RestModelConverters.Reports;
using Tallarel.Helpdesk.RestModelConverters.Reports.ServiceLevelAgreement;
using Tallarel.Helpdesk.RestModelConverters.Tickets;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.Reports;
using Tallarel.Helpdesk.RestModels.Resources.Reports.ServiceLevelAgreement;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.Configuration;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.Helpdesk.Users.Groups;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Categories;
using Tallarel.nVision.Web.Exceptions;
using Xunit;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// Requests as the REST controllers hand them to Tallarel.Helpdesk.RestModelConverters's converters: automation actions read
    /// from JSON, report parameters and new views.
    /// </summary>
    public class RestRequestConverterTests
    {
        /// <summary>
        /// One proxy generator is shared by Fake and FakeLoader; a ProxyGenerator caches the proxy
        /// types it builds, so reusing it avoids generating them again.
        /// </summary>
        private static readonly ProxyGenerator Proxies = new ProxyGenerator();

        [Fact]
        public void NewAutomation_ConvertedByTheInstalledConverters_GetsItsConditionsAndActions()
        {
            using (var container = new WindsorContainer())
            {
                // Windsor consults lazy component loaders when asked for a service no registration
                // provides, so every repository or service the installed converters depend on
                // resolves to an empty proxy.
                container.Register(Component.For<ILazyComponentLoader>().Instance(new FakeLoader()));
                // The real converters are installed; only their dependencies are faked.
                container.Install(new FullRestModelConvertersInstaller());
                // The request has one condition and one action, each picked by its "type" field.
                var json = "{\"automationTrigger\":\"AfterCreation\",\"quantifier\":\"All\",\"subject\":\"Printers\",\"isActive\":true," +
                           "\"conditions\":[{\"type\":\"TicketSubject\",\"operator\":\"ContainsAny\",\"argument\":\"printer, toner\"}]," +
                           "\"actions\":[{\"type\":\"ExtendTicketSubject\",\"argument\":\"[HW]\"}]}";
                // Both converters are needed: one picks the condition class and the other the
                // action class, before the container's converter ever sees the request.
                var request = JsonConvert.DeserializeObject<NewAutomation>(json, new JsonConditionConverter(), new JsonActionConverter());

                // Resolution happens inside a scope because Windsor refuses components with a
                // scoped lifestyle outside one.
                using (container.BeginScope())
                {
                    var automation = container.Resolve<IRestModelConverter<NewAutomation, Automation>>().Convert(request);

                    Assert.Equal(Quantifier.All, automation.Quantifier);
                    var condition = Assert.IsType<SubjectCondition>(Assert.Single(automation.Conditions));
                    // The ContainsAny argument "printer, toner" is split at the comma and trimmed
                    // into two words.
                    Assert.Equal(new[] { "printer", "toner" }, condition.Argument);
                    Assert.Equal("[HW]", Assert.IsType<ExtendTicketSubjectAction>(Assert.Single(automation.Actions)).ExtendSubject);
                }
            }
        }

        [Fact]
        public void AutomationActions_ReadFromJson_BecomeTheNamedTicketActions()
        {
            // There are two actions: a status change, and an e-mail whose three receivers name the
            // requester, one address and one user id. No receiver names the assignee.
            var json = "[{\"type\":\"SetTicketStatus\",\"argument\":\"Closed\"}," +
                       "{\"type\":\"SendEmailNotification\",\"argument\":{\"subject\":\"Hi\",\"content\":\"<b>x</b>\",\"receivers\":[" +
                       "{\"type\":\"ToRequester\"},{\"type\":\"ToAddresses\",\"value\":[\"a@b.c\"]},{\"type\":\"ToUsers\",\"value\":[7]}]}}]";
            // The e-mail argument has its own converter, which reads each receiver by its "type".
            var actions = JsonConvert.DeserializeObject<List<BaseNewAction>>(json,
                new JsonActionConverter(), new JsonEmailNotificationActionArgumentConverter());

            // Each action goes through a fresh ActionConverter whose user service returns a User
            // with the requested id, so user 7 resolves.
            var converted = actions.Select(ActionConverter().CreateAction).ToList();

            Assert.Equal(TicketStatus.Closed, Assert.IsType<SetTicketStatusAction>(converted[0]).TicketStatus);
            var email = Assert.IsType<SendTicketEmailNotificationAction>(converted[1]);
            Assert.Equal(new[] { "a@b.c" }, email.Addresses);
            Assert.Equal(new[] { 7 }, email.UserIds);
            Assert.True(email.ToRequester);
            // No ToAssignee receiver was given, so this flag stays false.
            Assert.False(email.ToAssignee);
        }

        /// <summary>
        /// The cases are a type no converter knows, a status name that is no TicketStatus, and an
        /// action with no argument.
        /// </summary>
        [Theory]
        [InlineData("{\"type\":\"Reboot\",\"argument\":\"x\"}")]
        [InlineData("{\"type\":\"SetTicketStatus\",\"argument\":\"Lost\"}")]
        [InlineData("{\"type\":\"ExtendTicketSubject\"}")]
        public void AutomationActions_OfAnUnknownTypeOrWithoutAValidArgument_AreRefused(string json)
        {
            // Reading the JSON must succeed for all three cases; the test expects the refusal to
            // come from CreateAction, as an exception of some ArgumentExceptions type.
            var action = JsonConvert.DeserializeObject<BaseNewAction>(json, new JsonActionConverter());

            Assert.ThrowsAny<ArgumentExceptions>(() => ActionConverter().CreateAction(action));
        }

        [Fact]
        public void ClosedTicketReport_TakesTheClosedTicketTypes_AndRefusesTheOthers()
        {
            // All five dependencies are empty proxies, so their calls return null or defaults.
            var converter = new ClosedTicketsReportConverter(Fake<IUserService>(), Fake<IPriorityRepositoryWithDeleted>(),
                Fake<ICategoryRepositoryWithDeleted>(), Fake<IDepartmentRepositoryWithDeleted>(), Fake<ITicketRepositoryWithDeleted>());

            // The report type arrives as a string and is parsed into ReportType; assignee ids pass
            // through unchanged.
            var parameters = converter.Convert(new ClosedTicketParameters { ReportType = "ClosedTicketsWeeks", AssigneeIds = new List<int> { 3 } });

            Assert.Equal(ReportType.ClosedTicketsWeeks, parameters.ReportType);
            Assert.Equal(new[] { 3 }, parameters.AssigneeIds);
            // CurrentTicketsSummary is a ReportType but not a closed-ticket one, so it is refused
            // with ArgumentException<Report>.
            Assert.Throws<ArgumentException<Report>>(() => converter.Convert(new ClosedTicketParameters { ReportType = "CurrentTicketsSummary" }));
        }

        [Fact]
        public void MetricInClosedTicketsReport_EndsBeforeTheCurrentPeriod_AndTakesNoOtherReportType()
        {
            // Every member of the reports config answers 400, and metric and user lookups return
            // null or defaults.
            var converter = new MetricInClosedTicketsParametersConverter(Fake<IMetricRepository>(),
                Fake<IServiceLevelAgreementReportsConfig>(i => 400), Fake<IUserService>());
            // Dates come from the real clock's UTC date.
            var today = DateTime.UtcNow.Date;
            // Each request covers the 60 days up to its end date.
            MetricInClosedTicketsReportParameters Request(string type, DateTime end) =>
                new MetricInClosedTicketsReportParameters { ReportType = type, StartDate = end.AddDays(-60), EndDate = end };

            // today.AddDays(-today.Day) is the last day of the previous month. If today is day 15,
            // it steps back 15 days to that day. A monthly report ending there is accepted.
            Assert.Equal(ReportType.SlaInClosedTicketsMonths, converter.Convert(Request("SlaInClosedTicketsMonths", today.AddDays(-today.Day))).ReportType);
            // An end date of today reaches into the current period. It is refused with
            // ArgumentException<DateTime>, for the monthly type and the daily type alike.
            Assert.Throws<ArgumentException<DateTime>>(() => converter.Convert(Request("SlaInClosedTicketsMonths", today)));
            Assert.Throws<ArgumentException<DateTime>>(() => converter.Convert(Request("SlaInClosedTicketsDays", today)));
            // Even with an acceptable end date, SlaCourseMonths is refused, this time with
            // ArgumentException<ReportType>.
            Assert.Throws<ArgumentException<ReportType>>(() => converter.Convert(Request("SlaCourseMonths", today.AddDays(-today.Day))));
        }

        [Fact]
        public void NewView_IsACustomViewWithItsConditionsInOrder_AndNoOtherTypeIsCreated()
        {
            // IViewConfig answers 24 to each of its members; the other lookups are empty proxies.
            var converter = new ViewConverter(new ViewConditionConverter(Fake<IPriorityRepository>(), Fake<ICategoryRepository>(),
                Fake<IUserService>(), Fake<ILocalUserGroupRepository>(), Fake<IDeviceRepository>(), Fake<IDepartmentRepository>(),
                Fake<IViewConfig>(i => 24)));
            // The argument is a boxed long, the way Json.NET reads an integer into an object, and
            // it comes out as the view condition's argument of 5.
            var lastHours = new NewViewConditionSingleArgument<DateOperator, object> { Subject = Subject.LastUpdate, Operator = DateOperator.IsWithinLastHours, Argument = 5L };

            var view = converter.Convert(new NewView { ViewType = ViewType.Custom, Name = "Recent", Conditions = new List<NewBaseViewCondition> { lastHours } });

            var condition = Assert.IsType<TicketLastUpdateWithinRangeViewCondition>(Assert.Single(view.Conditions));
            Assert.Equal(5, condition.Argument);
            // Conditions are numbered from 1, in the order given.
            Assert.Equal(1, condition.Order);
            // Only Custom views are created. AllTickets is refused with
            // ArgumentException<ViewType>, even with an empty condition list.
            Assert.Throws<ArgumentException<ViewType>>(() => converter.Convert(new NewView { ViewType = ViewType.AllTickets, Conditions = new List<NewBaseViewCondition>() }));
        }

        [Fact]
        public void NewTicket_FromAnAgent_HasTheNamedRequesterAndAssignee_AndTheDefaultPriority()
        {
            var agent = new User { Id = 1, UserRoleHd = UserRoleHd.Agent };

            // The category id is the Hardware guid as text. The category fake returns Hardware for
            // any Get, and the user fake builds users 5 and 6 from the requested ids.
            var ticket = NewTicketConverter(agent, visibleCategory: true).Convert(new NewTicketByAgent
            {
                Subject = "Printer", Description = "jammed", CategoryId = Hardware.Id.ToString(), RequesterId = 5, AssigneeId = 6
            });

            // The creator is the origin's user, the same instance, not the result of a lookup.
            Assert.Same(agent, ticket.CreatorUser);
            Assert.Equal(5, ticket.Requester.Id);
            Assert.Equal(6, ticket.Assignee.Id);
            // No priority was named, so the ticket takes the repository's Default, which the fake
            // answers with Normal.
            Assert.Same(Normal, ticket.Priority);
            Assert.Same(Hardware, ticket.Category);
        }

        [Fact]
        public void NewTicket_FromAnEndUser_InACategoryHiddenFromThem_IsRefused()
        {
            var endUser = new User { Id = 2, UserRoleHd = UserRoleHd.EndUser };

            // Here the visibility service answers false, so an end user's category is refused with
            // ArgumentException<Category>.
            Assert.Throws<ArgumentException<Category>>(() => NewTicketConverter(endUser, visibleCategory: false)
                .Convert(new NewTicketByEndUser { Subject = "Printer", CategoryId = Hardware.Id.ToString() }));
        }

        /// <summary>
        /// These get fresh guids each run; the tests compare them by reference with Assert.Same, so
        /// the id values never matter.
        /// </summary>
        private static readonly Category Hardware = new Category("Hardware", Guid.NewGuid());
        private static readonly Priority Normal = new Priority(Guid.NewGuid(), "Normal");

        private static NewTicketConverter NewTicketConverter(User currentUser, bool visibleCategory)
        {
            // Each fake answers by the intercepted method's name, where "get_Default" is the
            // getter of a Default property. The visibility service answers visibleCategory to
            // every call, and the sanitizer returns its first argument unchanged.
            return new NewTicketConverter(
                new OriginContext { Origin = new Origin(OriginType.User) { User = currentUser } },
                Fake<ICategoryRepository>(i => i.Method.Name == "Get" ? Hardware : null),
                Fake<IPriorityRepository>(i => i.Method.Name == "get_Default" ? Normal : null),
                Fake<IFileRepository>(), Fake<IDeviceRepository>(),
                Fake<IUserService>(i => i.Method.Name == "Get" ? new User { Id = (int)i.Arguments[0] } : null),
                Fake<ICategoryVisibilityService>(i => visibleCategory),
                Fake<IFixedAssetRepository>(), Fake<ITicketApprovalService>(), Fake<IWithFormattingSanitizer>(i => i.Arguments[0]));
        }

        private static ActionConverter ActionConverter()
        {
            // Get returns a User carrying the requested id; any other IUserService call returns
            // null or a default.
            var users = Fake<IUserService>(i => i.Method.Name == "Get" ? new User { Id = (int)i.Arguments[0] } : null);
            var sanitizer = Fake<IWithFormattingSanitizer>(i => i.Arguments[0]);
            return new ActionConverter(users, Fake<IDeviceRepository>(), Fake<ICategoryRepository>(), Fake<IPriorityRepository>(),
                Fake<IFileRepository>(), Fake<IArticleRepository>(), sanitizer);
        }

        /// <summary>
        /// An interface whose calls return what the answer gives, else the return type's default.
        /// </summary>
        private static T Fake<T>(Func<IInvocation, object> answer = null) where T : class
        {
            // A proxy without a target sends every call to the Answer interceptor and runs nothing
            // else.
            return Proxies.CreateInterfaceProxyWithoutTarget<T>(new Answer(answer));
        }

        /// <summary>
        /// Hands the container a fake for each interface the converters need and no installer
        /// registers (repositories, services, the sanitizer).
        /// </summary>
        private class FakeLoader : ILazyComponentLoader
        {
            /// <summary>
            /// Only interfaces are faked; returning null tells Windsor this loader has nothing for
            /// that service.
            /// </summary>
            public IRegistration Load(string name, Type service, Arguments arguments)
            {
                return service != null && service.IsInterface
                    ? Component.For(service).Instance(Proxies.CreateInterfaceProxyWithoutTarget(service, new Answer(null)))
                    : null;
            }
        }

        /// <summary>
        /// The interceptor behind every fake never calls on to a target; it only sets the return
        /// value.
        /// </summary>
        private class Answer : IInterceptor
        {
            private readonly Func<IInvocation, object> _answer;

            public Answer(Func<IInvocation, object> answer)
            {
                _answer = answer;
            }

            public void Intercept(IInvocation invocation)
            {
                var type = invocation.Method.ReturnType;
                // When the answer function is missing or returns null, a value-typed return gets
                // its zeroed default, and reference types and void get null. So
                // Fake<ICategoryVisibilityService>(i => false) returns false, and an int-returning
                // method with no answer gives 0.
                invocation.ReturnValue = _answer?.Invoke(invocation)
                    ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
            }
        }
    }
}
