/*
 * Defines the Entity Framework 6 context for the helpdesk relational database. One class exposes
 * the entity sets for tickets, automations, chat, assets, filtering, service level agreements,
 * notifications, custom fields, approvals and settings. It also implements many feature context
 * interfaces, so code written against any of them receives the same instance and change tracker. A
 * connection comes either from a supplied DbConnection or from an IRdbmsConfig that builds a
 * connection string per connection origin. OnModelCreating lets the base class configure first,
 * sets the default schema, then registers per-entity configurations and conventions. NormalizeText
 * is a query-only stub mapped to a database function.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using Tallarel.Core.DataContext;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.Core.DataContext.Conventions;
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.Helpdesk.AbsencePlanner;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.CustomFieldForm.Context;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.DataContext.Configurations;
using Tallarel.Helpdesk.DataContext.Configurations.Approval;
using Tallarel.Helpdesk.DataContext.Configurations.Chat;
using Tallarel.Helpdesk.DataContext.Configurations.Chat.LastConversations;
using Tallarel.Helpdesk.DataContext.Configurations.Chat.RoomEvents;
using Tallarel.Helpdesk.DataContext.Configurations.CustomFieldForms;
using Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering;
using Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Filter;
using Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering.Views;
using Tallarel.Helpdesk.DataContext.Configurations.DevicesAndDepartments;
using Tallarel.Helpdesk.DataContext.Configurations.Email.Stamp;
using Tallarel.Helpdesk.DataContext.Configurations.EventBus;
using Tallarel.Helpdesk.DataContext.Configurations.ServiceLevelAgreements;
using Tallarel.Helpdesk.DataContext.Configurations.Settings;
using Tallarel.Helpdesk.DataContext.Configurations.Tickets;
using Tallarel.Helpdesk.DataContext.Configurations.TicketMetricEvents;
using Tallarel.Helpdesk.DataContext.Conventions;
using Tallarel.Helpdesk.DataContext.Extensions;
using Tallarel.Helpdesk.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Absences;
using Tallarel.Helpdesk.DomainModel.Approvals;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.CategoryFolder;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.NotificationSettings;
using Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Reports;
using Tallarel.Helpdesk.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.FreeWorkDays;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Links;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Approval;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.HelpDesk.Domain.Model.Settings;
using Tallarel.HelpDesk.Domain.Model.Utils;
using CodeFirstStoreFunctions;

namespace Tallarel.Helpdesk.DataContext
{
    /// <summary>
    /// EF6 reads DbConfigurationType to pick the code-based DbConfiguration, here
    /// RdbmsConfiguration, for this context. EF6 uses one DbConfiguration per AppDomain, so
    /// contexts loaded in the same process need to agree on it. Because the class implements every
    /// listed feature interface, any of them can be satisfied by one instance. All sets reached
    /// through those interfaces share this instance's change tracker and its SaveChanges.
    /// </summary>
    [DbConfigurationType(typeof (RdbmsConfiguration))]
    public class RdbmsDataContext : BaseDataContext, ITicketContext, ITicketLinkContext, IArticleContext,
        IEventsPersistenceContext<HandlerEvent, HandlerGroup>, IFileContext, ICategoriesContext, IPrioritiesContext, IReportsContext, IAutomationContext,
        ILocalUserContext, IChatContext, IEmailDbContext, ITicketAssignmentContext,
        IDeviceContext, ICacheContext,
        ICustomFilteringContext, IAbsenceContext, ILocalSettingsContext, INotificationContext, IServiceLevelAgreementContext, IFreeWorkDaysContext, IIgnoreNotificationSettingsContext, ICustomFieldFormContext, ITicketVisibilitySettingsContext, IApprovalContext,
        Tallarel.nVision.Web.DomainCore.IDbContextSettingsService
    {
        /// <summary>
        /// Turns off automatic DetectChanges for this instance only. Afterwards Add, Attach, Find,
        /// queries and SaveChanges no longer scan tracked entities, so an edited property on a
        /// tracked entity is saved only if DetectChanges is called or its entry state is set
        /// explicitly. Nothing in this class switches it back on; a caller would have to set
        /// Configuration.AutoDetectChangesEnabled itself.
        /// </summary>
        public void DisableChangeDetection() => Configuration.AutoDetectChangesEnabled = false;

        /// <summary>
        /// EF6 finds every public DbSet&lt;T&gt; or IDbSet&lt;T&gt; property with a setter, assigns
        /// a set to it when the context is constructed, and adds T to the model. Typing a property
        /// as DbSet or IDbSet does not change mapping, only what callers see: DbSet adds members
        /// such as AddRange, RemoveRange and SqlQuery that IDbSet lacks.
        /// </summary>
        public DbSet<BusEvent> BusEvents { get; set; }
        /// <summary>
        /// HandlerEvent is also the first type argument of the IEventsPersistenceContext
        /// implemented above, and HandlerEventConfiguration maps it in OnModelCreating.
        /// </summary>
        public DbSet<HandlerEvent> HandlerEvents { get; set; }
        public IDbSet<Absence> Absences { get; set; }
        public IDbSet<Article> Articles { get; set; }
        public IDbSet<AutomationActionRun> AutomationActionRuns { get; set; }
        public IDbSet<AutomationAction> AutomationActions { get; set; }
        public IDbSet<AutomationCondition> AutomationConditions { get; set; }
        public IDbSet<AutomationRun> AutomationRuns { get; set; }
        public IDbSet<Automation> Automations { get; set; }
        public DbSet<CacheEntry> CacheEntries { get; set; }
        public IDbSet<Category> Categories { get; set; }
        public IDbSet<CategoryFolder> CategoryFolders { get; set; }
        public IDbSet<ConversationStatus> ConversationStatuses { get; set; }
        /// <summary>
        /// The DomainModel prefix resolves through the enclosing Tallarel.Helpdesk namespace to
        /// Tallarel.Helpdesk.DomainModel. Here it is required, because name lookup reaches the
        /// Tallarel.Helpdesk.CustomFieldForm namespace before the file's using directives, so the
        /// bare name would bind to that namespace rather than to the entity type.
        /// </summary>
        public IDbSet<DomainModel.CustomFieldForms.CustomFieldForm> CustomFieldForms { get; set; }
        public DbSet<DefaultTicketVisibilitySettings> DefaultTicketVisibilitySettings { get; set; }
        public IDbSet<DomainModel.DevicesAndDepartments.Department> Departments { get; set; }
        public IDbSet<Device> Devices { get; set; }
        public IDbSet<FixedAsset> FixedAssets { get; set; }
        public IDbSet<FixedAssetType> FixedAssetTypes { get; set; }
        public IDbSet<FixedAssetStatus> FixedAssetStatus { get; set; }
        public IDbSet<FixedAssetTypeFolder> FixedAssetTypeFolders { get; set; }
        public IDbSet<EmailStamp> EmailStamps { get; set; }
        public IDbSet<FavoriteContact> FavoriteContacts { get; set; }
        public IDbSet<DomainModel.Files.File> Files { get; set; }
        public IDbSet<Filter> Filters { get; set; }
        public IDbSet<FreeWorkDay> FreeWorkDays { get; set; }
        public IDbSet<GlobalUserViews> GlobalUserViews { get; set; }
        public IDbSet<GlobalViewsAggregation> GlobalViewAggregations { get; set; }
        public DbSet<IgnoreNotificationSetting> IgnoreNotificationSettings { get; set; }
        public IDbSet<Label> Labels { get; set; }
        public IDbSet<LocalEmailMessage> LocalMessages { get; set; }
        public IDbSet<LocalSetting> LocalSettings { get; set; }
        public IDbSet<MetricCondition> MetricConditions { get; set; }
        public IDbSet<Notification> Notifications { get; set; }
        public IDbSet<OngoingAbsence> OngoingAbsences { get; set; }
        public IDbSet<Priority> Priorities { get; set; }
        public IDbSet<PrivateMessage> PrivateMessages { get; set; }
        public IDbSet<DomainModel.Reports.Report> Reports { get; set; }
        public IDbSet<RoomEvent> RoomEvents { get; set; }
        public IDbSet<Room> Rooms { get; set; }
        /// <summary>
        /// EF6 derives the default table name from the entity class name through its pluralizing
        /// convention, not from the property. Names such as ServiceLevelAgreementMetrics or
        /// GlobalViewAggregations therefore set only the entity set name, unless a configuration
        /// class maps a table explicitly.
        /// </summary>
        public IDbSet<Metric> ServiceLevelAgreementMetrics { get; set; }
        public IDbSet<ServiceLevelAgreement> ServiceLevelAgreements { get; set; }
        public IDbSet<TicketAssignmentCondition> TicketAssignmentConditions { get; set; }
        public IDbSet<TicketAssignment> TicketAssignments { get; set; }
        public IDbSet<TicketEvent> TicketEvents { get; set; }
        public IDbSet<TicketLink> TicketLinks { get; set; }
        public DbSet<TicketMetricEventOrigin> TicketMetricEventOrigins { get; set; }
        public DbSet<TicketMetricEvent> TicketMetricEvents { get; set; }
        public IDbSet<Ticket> Tickets { get; set; }
        public DbSet<TicketVisibilityCondition> TicketVisibilityConditions { get; set; }
        public IDbSet<UserCustomFiltering> UserCustomFilterings { get; set; }
        public IDbSet<UserGroup> UserGroups { get; set; }
        public IDbSet<User> Users { get; set; }
        public DbSet<UserTicketVisibilitySettings> UserTicketVisibilitySettings { get; set; }
        public IDbSet<ViewCondition> ViewConditions { get; set; }
        public IDbSet<View> Views { get; set; }
        public DbSet<ApprovalTemplatePosition> ApprovalTemplatePositions { get; set; }
        public DbSet<ApprovalTemplate> ApprovalTemplates { get; set; }
        public DbSet<TicketApprovalPathPosition> TicketApprovalPathPositions { get; set; }
        public IDbSet<TicketCustomField> TicketCustomFields { get; set; }
        public IDbSet<TicketAsset> TicketAssets { get; set; }
        public IDbSet<CustomFieldFormItem> CustomFieldFormItems { get; set; }
        public IDbSet<CustomField> CustomFields { get; set; }

        /// <summary>
        /// Maps this method to a store function named NormalizeText. CodeFirstDatabaseSchema is the
        /// namespace the CodeFirstStoreFunctions library expects for functions it adds to the
        /// model. The FunctionsConvention registered at the end of OnModelCreating discovers this
        /// attribute on RdbmsDataContext. Inside a LINQ to Entities query, a call like
        /// NormalizeText(someColumn) == x becomes a call to the database function and the C# body
        /// never runs. For that reason the function must exist in the database.
        /// </summary>
        [DbFunction("CodeFirstDatabaseSchema", "NormalizeText")]
        public static string NormalizeText(string text)
        {
            // Reached only when the method runs as ordinary code, for example after AsEnumerable
            // has moved evaluation into memory; there is no in-memory equivalent.
            throw new NotSupportedException("Direct calls are not supported!");
        }

        /// <summary>
        /// Chains to the base parameterless constructor, so no culture context or IRdbmsConfig is
        /// supplied, and connection selection is whatever that constructor does. EF tooling such as
        /// migrations needs a public parameterless constructor to create the context on its own.
        /// Other call sites get an Obsolete warning.
        /// </summary>
        [Obsolete("Only for migration")]
		public RdbmsDataContext()
        {
        }

        /// <summary>
        /// Uses a caller-supplied connection instead of building one from IRdbmsConfig. Unlike the
        /// internal constructors, it passes no culture context or config to the base class.
        /// </summary>
        public RdbmsDataContext(DbConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Chooses the connection string per request origin. originContext.Origin is converted to a
        /// ConnectionOriginType and handed to rdbmsConfig.ToConnectionString, so one config can
        /// yield different connection strings for different origins. The culture context and the
        /// config itself go to BaseDataContext as well.
        /// </summary>
        internal RdbmsDataContext(
            nVision.Web.DomainCore.CultureContext.ICultureContext cultureContext,
            IRdbmsConfig rdbmsConfig,
            IOriginContext originContext
            )
            : base(rdbmsConfig.ToConnectionString(originContext.Origin.ToConnectionOriginType()),
                   cultureContext,
                   rdbmsConfig)
        {
        }

        /// <summary>
        /// Same as the origin-context overload, except that the caller names the
        /// ConnectionOriginType directly, for code that has no IOriginContext.
        /// </summary>
        internal RdbmsDataContext(
            nVision.Web.DomainCore.CultureContext.ICultureContext cultureContext,
            IRdbmsConfig rdbmsConfig,
            ConnectionOriginType connectionOriginType
            )
            : base(rdbmsConfig.ToConnectionString(connectionOriginType), cultureContext, rdbmsConfig)
        {
        }

        /// <summary>
        /// EF6 calls this once per context type per AppDomain, when the first instance is used, and
        /// caches the resulting model. Later instances share that model whatever constructor or
        /// connection they use, so edits here take effect only after a restart, against a database
        /// that matches them.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Runs the base class's model setup first, so anything it registers is already present
            // before this class adds its own configurations and conventions.
            base.OnModelCreating(modelBuilder);
            // Config is read from the instance that triggers model building. Because the model is
            // cached, a later instance whose config names another schema still uses the first one.
            // Every table configured below without its own schema lands here, while the store
            // function receives the "helpdesk" schema from FunctionsConvention instead.
            modelBuilder.HasDefaultSchema(Config.DefaultSchema);

            // Configurations are grouped by feature. EF collects them all and builds the model
            // only after this method returns, so the order of the Add calls does not affect
            // mapping.
            modelBuilder.Configurations.Add(new EmailStampConfiguration());
            modelBuilder.Configurations.Add(new TicketEmailStampConfiguration());
            modelBuilder.Configurations.Add(new AbsenceEmailStampConfiguration());

            modelBuilder.Configurations.Add(new TicketConfiguration());
            modelBuilder.Configurations.Add(new TicketEventConfiguration());
            modelBuilder.Configurations.Add(new TicketAutomationActionFailedConfiguration());
            modelBuilder.Configurations.Add(new TicketCommentAddedEventConfiguration());

            modelBuilder.Configurations.Add(new TicketConditionConfiguration());
            modelBuilder.Configurations.Add(new AutomationActionConfiguration());
            modelBuilder.Configurations.Add(new AddTicketWatcherActionConfiguration());
            modelBuilder.Configurations.Add(new TicketAutomationConfiguration());
            modelBuilder.Configurations.Add(new TicketAutomationRunConfiguration());
            modelBuilder.Configurations.Add(new TicketActionRunConfiguration());

            modelBuilder.Configurations.Add(new TicketLinkConfiguration());
            modelBuilder.Configurations.Add(new TicketAssetConfiguration());
            modelBuilder.Configurations.Add(new TicketMailReceivingAddressConfiguration());
            modelBuilder.Configurations.Add(new TicketAssignmentConfiguration());
            modelBuilder.Configurations.Add(new TicketAssignmentConditionConfiguration());
            modelBuilder.Configurations.Add(new CategoryTicketAssignmentConditionConfiguration());
            modelBuilder.Configurations.Add(new DepartmentTicketAssignmentConditionConfiguration());
            modelBuilder.Configurations.Add(new RequesterUserGroupsTicketAssignmentConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketCustomFieldConfiguration());
            modelBuilder.Configurations.Add(new FileThumbnailConfiguration());
            modelBuilder.Configurations.Add(new FileConfiguration());
            modelBuilder.Configurations.Add(new FileDataConfiguration());
            modelBuilder.Configurations.Add(new ArticleConfiguration());
            modelBuilder.Configurations.Add(new EventConfiguration());
            modelBuilder.Configurations.Add(new HandlerEventConfiguration());

            modelBuilder.Configurations.Add(new UserConfiguration());
            modelBuilder.Configurations.Add(new UserGroupConfiguration());
            modelBuilder.Configurations.Add(new UserUserGroupConfiguration());
            modelBuilder.Configurations.Add(new UserDetailsConfiguration());
            modelBuilder.Configurations.Add(new UserDepartmentAccessConfiguration());

            modelBuilder.Configurations.Add(new CategoryConfiguration());
            modelBuilder.Configurations.Add(new CategoryFolderConfiguration());
            modelBuilder.Configurations.Add(new LabelConfiguration());

            modelBuilder.Configurations.Add(new ReportConfiguration());

            modelBuilder.Configurations.Add(new AbsenceConfiguration());
            modelBuilder.Configurations.Add(new OngoingAbsenceConfiguration());

            modelBuilder.Configurations.Add(new PrivateMessageConfiguration());
            modelBuilder.Configurations.Add(new FavoriteContactConfiguration());
            modelBuilder.Configurations.Add(new RoomConfiguration());
            modelBuilder.Configurations.Add(new ComplaintRoomConfiguration());
            modelBuilder.Configurations.Add(new RoomEventConfiguration());
            modelBuilder.Configurations.Add(new MessageEventConfiguration());
            modelBuilder.Configurations.Add(new BaseIssueEventConfiguration());
            modelBuilder.Configurations.Add(new IssueCreatedEventConfiguration());
            modelBuilder.Configurations.Add(new IssueReopenEventConfiguration());
            modelBuilder.Configurations.Add(new IssueResolvedEventConfiguration());
            modelBuilder.Configurations.Add(new IssueClosedEventConfiguration());
            modelBuilder.Configurations.Add(new UserAddedEventConfiguration());
            modelBuilder.Configurations.Add(new UserLeftEventConfiguration());
            modelBuilder.Configurations.Add(new ManagerChangedEventConfiguration());
            modelBuilder.Configurations.Add(new TitleChangedEventConfiguration());
            modelBuilder.Configurations.Add(new ConversationStatusConfiguration());
            modelBuilder.Configurations.Add(new PrivateConversationStatusConfiguration());
            modelBuilder.Configurations.Add(new RoomConversationStatusConfiguration());

            modelBuilder.Configurations.Add(new DepartmentConfiguration());
            modelBuilder.Configurations.Add(new DeviceConfiguration());
            modelBuilder.Configurations.Add(new FixedAssetConfiguration());
            modelBuilder.Configurations.Add(new FixedAssetTypeConfiguration());
            modelBuilder.Configurations.Add(new FixedAssetTypeFolderConfiguration());
            modelBuilder.Configurations.Add(new FixedAssetStatusConfiguration());
            
            // Conventions run over the whole model when EF builds it, so each one reaches every
            // entity type, not only the types registered near it. The generic Add<T>() form lets
            // EF create the convention through its parameterless constructor.
            // NonPublicColumnConvention and FunctionsConvention are passed as ready instances
            // instead.
            modelBuilder.Conventions.Add(new NonPublicColumnConvention());
            // Each closed generic type is a separate convention. One is registered for each of
            // seven types: TicketEvent, AutomationCondition, Filter, ViewCondition, Notification,
            // MetricCondition and TicketMetricEventOrigin.
            modelBuilder.Conventions.Add<TablePerHierarchyColumnConvention<TicketEvent>>();

            modelBuilder.Conventions.Add<TablePerHierarchyColumnConvention<AutomationCondition>>();
            // ForeignKeyDependentsConvention is registered for only two types, AutomationCondition
            // and ViewCondition, and each of them also gets a TablePerHierarchyColumnConvention.
            modelBuilder.Conventions.Add<ForeignKeyDependentsConvention<AutomationCondition>>();

            modelBuilder.Configurations.Add(new UserCustomFilteringConfiguration());
            modelBuilder.Configurations.Add(new ViewConfiguration());

            modelBuilder.Conventions.Add<TablePerHierarchyColumnConvention<Filter>>();
            modelBuilder.Configurations.Add(new TicketCategoryFilterConfiguration());
            modelBuilder.Configurations.Add(new TicketPriorityFilterConfiguration());
            modelBuilder.Configurations.Add(new TicketAssigneeFilterConfiguration());

            modelBuilder.Conventions.Add<TablePerHierarchyColumnConvention<ViewCondition>>();
            modelBuilder.Conventions.Add<ForeignKeyDependentsConvention<ViewCondition>>();
            modelBuilder.Configurations.Add(new FilterTypeConfiguration());
            modelBuilder.Configurations.Add(new ArticleCategoryFilterConfiguration());
            modelBuilder.Configurations.Add(new TicketAssignmentUserFilterConfiguration());
            modelBuilder.Configurations.Add(new TicketAssignmentCategoryFilterConfiguration());
            modelBuilder.Configurations.Add(new TicketAssignmentDepartmentFilterConfiguration());
            modelBuilder.Configurations.Add(new TicketEventInitiatorFilterConfiguration());
            modelBuilder.Configurations.Add(new TicketEventDateFilterConfiguration());
            modelBuilder.Configurations.Add(new TicketEventTheEventFilterConfiguration());
            modelBuilder.Configurations.Add(new GlobalViewsAggregationConfiguration());
            modelBuilder.Configurations.Add(new GlobalUserViewsConfiguration());
            modelBuilder.Configurations.Add(new TicketAssigneeViewConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketRequesterViewConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketRelatedDeviceViewConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketRelatedDeviceDepartmentViewConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketPriorityViewConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketCategoryViewConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketStatusViewConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketAssigneeGroupViewConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketRequesterGroupViewConditionConfiguration());
            modelBuilder.Configurations.Add(new ApprovalPathViewConditionConfiguration());

            modelBuilder.Configurations.Add(new NotificationConfiguration());
            modelBuilder.Configurations.Add(new AutomationActionFailedNotificationConfiguration());
            modelBuilder.Configurations.Add(new TicketNotificationWithAutomationRunConfiguration());
            modelBuilder.Configurations.Add(new TicketNotificationWithTicketEventConfiguration());
            // Here the convention follows the Notification configurations, while for
            // TicketMetricEventOrigin below it comes before them. Conventions are applied during
            // model build, after all configurations have been collected, so both placements behave
            // the same.
            modelBuilder.Conventions.Add<TablePerHierarchyColumnConvention<Notification>>();

            modelBuilder.Configurations.Add(new ServiceLevelAgreementConfiguration());
            modelBuilder.Configurations.Add(new FreeWorkDaysConfiguration());
            modelBuilder.Configurations.Add(new MetricConditionConfiguration());
            modelBuilder.Configurations.Add(new PriorityMetricConditionConfiguration());
            modelBuilder.Configurations.Add(new CategoryMetricConditionConfiguration());
            modelBuilder.Configurations.Add(new RequestorGroupMetricConditionConfiguration());
            modelBuilder.Configurations.Add(new AssigneeGroupMetricConditionConfiguration());
            modelBuilder.Configurations.Add(new RequestorMetricConditionConfiguration());
            modelBuilder.Configurations.Add(new AssigneeMetricConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketMetricEventConfiguration());
            modelBuilder.Conventions.Add<TablePerHierarchyColumnConvention<MetricCondition>>();

            modelBuilder.Conventions.Add<TablePerHierarchyColumnConvention<TicketMetricEventOrigin>>();
            modelBuilder.Configurations.Add(new TicketMetricEventOriginConfiguration());
            modelBuilder.Configurations.Add(new TicketCreatedOriginConfiguration());
            modelBuilder.Configurations.Add(new FreeWorkDayStartedOriginConfiguration());
            modelBuilder.Configurations.Add(new FreeWorkDayFinishedOriginConfiguration());
            modelBuilder.Configurations.Add(new WorkingWeekDayStartedOriginConfiguration());
            modelBuilder.Configurations.Add(new WorkingWeekDayFinishedOriginConfiguration());
            modelBuilder.Configurations.Add(new TicketCategoryChangedOriginConfiguration());
            modelBuilder.Configurations.Add(new TicketPriorityChangedOriginConfiguration());
            modelBuilder.Configurations.Add(new TicketAssigneeChangedOriginConfiguration());
            modelBuilder.Configurations.Add(new UserAddedToUserGroupOriginConfiguration());
            modelBuilder.Configurations.Add(new UserRemovedFromUserGroupOriginConfiguration());
            modelBuilder.Configurations.Add(new TicketStatusChangedOriginConfiguration());
            modelBuilder.Configurations.Add(new TicketRequesterChangedOriginConfiguration());
            modelBuilder.Configurations.Add(new TicketCommentAddedOriginConfiguration());
            modelBuilder.Configurations.Add(new TicketDeletedOriginConfiguration());

            modelBuilder.Configurations.Add(new IgnoreNotificationSettingConfiguration());

            modelBuilder.Configurations.Add(new CustomFieldFormConfiguration());
            modelBuilder.Configurations.Add(new CustomFieldFormItemConfiguration());
            modelBuilder.Configurations.Add(new CustomFieldConfiguration());
            modelBuilder.Configurations.Add(new CustomSelectFieldConfiguration());
            modelBuilder.Configurations.Add(new CustomMultiSelectFieldConfiguration());
            modelBuilder.Configurations.Add(new CustomNumberIntFieldConfiguration());
            modelBuilder.Configurations.Add(new CustomNumberDecimalFieldConfiguration());
            modelBuilder.Configurations.Add(new CustomBoolFieldConfiguration());
            modelBuilder.Configurations.Add(new CustomDateFieldConfiguration());
            modelBuilder.Configurations.Add(new CustomDateTimeFieldConfiguration());

            modelBuilder.Configurations.Add(new TicketVisibilitySettingsConfiguration());
            modelBuilder.Configurations.Add(new UserTicketVisibilitySettingsConfiguration());
            modelBuilder.Configurations.Add(new DefaultTicketVisibilitySettingsConfiguration());
            
            modelBuilder.Configurations.Add(new TicketVisibilityConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketCategoryVisibilityConditionConfiguration());
            modelBuilder.Configurations.Add(new TicketRequesterGroupVisibilityConditionConfiguration());

            modelBuilder.Configurations.Add(new LocalSettingConfiguration());
            
            modelBuilder.Configurations.Add(new AcceptationTemplateConfiguration());
            modelBuilder.Configurations.Add(new AcceptationTemplatePositionConfiguration());
            modelBuilder.Configurations.Add(new TicketApprovalPositionConfiguration());
            
            // FunctionsConvention from CodeFirstStoreFunctions scans RdbmsDataContext for methods
            // marked with DbFunction, here NormalizeText. It adds matching function declarations
            // to the model so LINQ calls to them translate to SQL. The "helpdesk" argument is the
            // default schema for those functions, independent of Config.DefaultSchema. To add
            // another store function, put a static DbFunction stub in the CodeFirstDatabaseSchema
            // namespace on this class and create the function in the database, since the
            // convention only declares it.
            modelBuilder.Conventions.Add(new FunctionsConvention<RdbmsDataContext>("helpdesk"));
        }
    }
}
