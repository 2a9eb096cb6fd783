/*
 * Models service level agreement data for REST payloads: polymorphic metric conditions, the
 * agreement with its metrics, counters, and a week of per-day work hours. MetricConditionRest is
 * read and written through NJsonSchema's JsonInheritanceConverter, which uses the "type" JSON
 * property to pick one of seven subclasses. Six of those inherit MultipleConditionValues, which
 * fixes an operator type and a sequence of arguments for each subclass. The source condition
 * instead holds one TicketSource value. Week groups WeekDayWorkHours entries, each with a day name
 * and Start and End times.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using Tallarel.HelpDesk.Domain.Model.Devices.Rest;
using Tallarel.HelpDesk.Domain.Model.Users.Rest;
using Tallarel.Core.Domain.Filtering.Rest;
using Tallarel.HelpDesk.Domain.Model.TicketsWorkflow.Rest;
using Tallarel.HelpDesk.Domain.Model.AttachmentsSearch;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Categories;
using Tallarel.Helpdesk.DomainModel.CmdbFieldMapping;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.EmailComparison;
using Tallarel.Helpdesk.DomainModel.FixedAssets;
using Tallarel.Helpdesk.DomainModel.Macros;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Permissions;
using Tallarel.Helpdesk.DomainModel.Priorities;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using static Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Metric;
using Tallarel.Helpdesk.DomainModel.SpamFilters;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketsAutoAssignment;
using Tallarel.Helpdesk.DomainModel.TicketsScanning;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Users.Repositories;
using Tallarel.Helpdesk.DomainModel.UserSettings;
using Newtonsoft.Json;
using Tallarel.Vision.Web.PropertyUpdater;
using NJsonSchema.Converters;
using Tallarel.Core.App;
using Tallarel.HelpDesk.Domain.Reports;
using Tallarel.Helpdesk.RestModels;
using Tallarel.Helpdesk.RestModels.New.TicketAssignment;
using Tallarel.Helpdesk.RestModels.Resources.Categories;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.Helpdesk.RestModels.Resources.Notifications;
using Tallarel.Helpdesk.RestModels.Resources.Priorities;
using Tallarel.Helpdesk.RestModels.Resources.Tickets;
using Tallarel.Helpdesk.RestModels.Resources.Users;
namespace Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements
{
  /// <summary>
  /// The discriminator maps each key to a subclass. For example, an object whose "type" is
  /// "TicketAssigneeGroup" becomes AssigneeGroupMetricConditionRest, whose Argument holds UserGroup
  /// items and whose Operator is a GroupConditionOperator. A new condition kind needs its own
  /// JsonInheritance entry here as well as a subclass.
  /// </summary>
  [JsonInheritanceConverter(typeof(MetricConditionRest), "type")]
  [JsonInheritance("TicketSource", typeof(Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.SourceMetricConditionRest))]
  [JsonInheritance("TicketPriority", typeof(Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.PriorityMetricConditionRest))]
  [JsonInheritance("TicketCategory", typeof(Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.CategoryMetricConditionRest))]
  [JsonInheritance("TicketRequester", typeof(Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.RequestorMetricConditionRest))]
  [JsonInheritance("TicketAssignee", typeof(Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.AssigneeMetricConditionRest))]
  [JsonInheritance("TicketRequesterGroup", typeof(Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.RequestorGroupMetricConditionRest))]
  [JsonInheritance("TicketAssigneeGroup", typeof(Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements.AssigneeGroupMetricConditionRest))]
  public abstract class MetricConditionRest
  {
    [Required]
    public Guid Id { get; set; }
    /// <summary>
    /// Type is an ordinary settable property, distinct from the subclass the discriminator picks,
    /// and nothing in this type ties the two together.
    /// </summary>
    [Required]
    public MetricConditionType Type { get; set; }
  }

  /// <summary>
  /// Generic base for conditions that test against several values: TArgument is the value type and
  /// TOperator the operator type chosen by each subclass.
  /// </summary>
  public abstract class MultipleConditionValues<TArgument, TOperator> : MetricConditionRest
  {
    [Required]
    public TOperator Operator { get; set; }
    /// <summary>
    /// Required only rejects null, so an empty sequence passes validation. When Newtonsoft.Json
    /// deserializes into IEnumerable&lt;T&gt;, it creates a List&lt;T&gt;.
    /// </summary>
    [Required]
    public IEnumerable<TArgument> Argument { get; set; }
  }

  /// <summary>
  /// This class does not use MultipleConditionValues. It takes a single TicketSource argument with
  /// a SourceConditionOperator rather than a sequence.
  /// </summary>
  public class SourceMetricConditionRest : MetricConditionRest
  {
    [Required]
    public SourceConditionOperator Operator { get; set; }
    [Required]
    public TicketSource Argument { get; set; }
  }

  /// <summary>
  /// Priority, category, requester and assignee conditions share EqualConditionOperator and differ
  /// only in argument type. Requester and assignee both take User items, so only the subclass, and
  /// its discriminator key, tells them apart.
  /// </summary>
  public class PriorityMetricConditionRest : MultipleConditionValues<Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority, EqualConditionOperator>
  {
  }

  public class CategoryMetricConditionRest : MultipleConditionValues<Tallarel.Helpdesk.RestModels.Resources.Categories.Category, EqualConditionOperator>
  {
  }

  public class RequestorMetricConditionRest : MultipleConditionValues<Tallarel.HelpDesk.Domain.Model.Users.Rest.User, EqualConditionOperator>
  {
  }

  public class AssigneeMetricConditionRest : MultipleConditionValues<Tallarel.HelpDesk.Domain.Model.Users.Rest.User, EqualConditionOperator>
  {
  }

  /// <summary>
  /// Both group conditions take UserGroup arguments with a GroupConditionOperator.
  /// </summary>
  public class RequestorGroupMetricConditionRest : MultipleConditionValues<Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup, GroupConditionOperator>
  {
  }

  public class AssigneeGroupMetricConditionRest : MultipleConditionValues<Tallarel.Helpdesk.RestModels.Resources.Users.UserGroup, GroupConditionOperator>
  {
  }

  public class ServiceLevelAgreement
  {
    [Required]
    public Guid Id { get; set; }
    [Required]
    public List<Metric> Metrics { get; set; }
  }

  public class ServiceLevelAgreementStats
  {
    /// <summary>
    /// These counters have no Required attribute, and a value missing from the JSON leaves the
    /// counter at 0.
    /// </summary>
    public int All { get; set; }
    public int Archived { get; set; }
    public int Operational { get; set; }
  }

  public class Week
  {
    [Required]
    public Guid Id { get; set; }
    /// <summary>
    /// Optional list, so a Week may carry null instead of day entries.
    /// </summary>
    public List<WeekDayWorkHours> WeekDays { get; set; }
  }

  public class WeekDayWorkHours
  {
    [Required]
    public Guid Id { get; set; }
    /// <summary>
    /// DayOfWeek is a string rather than the System.DayOfWeek enum, so validation only checks that
    /// it is not null or blank, not that it names a day.
    /// </summary>
    [Required]
    public string DayOfWeek { get; set; }
    /// <summary>
    /// Start and End are TimeSpan values, and this type does not check their order or range.
    /// </summary>
    [Required]
    public TimeSpan End { get; set; }
    [Required]
    public TimeSpan Start { get; set; }
  }
}
#pragma warning restore
