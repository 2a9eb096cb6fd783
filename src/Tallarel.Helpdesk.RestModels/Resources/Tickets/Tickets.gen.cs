/*
 * Defines the ticket payloads exchanged over REST and their parts: merge links, comment search
 * hits, two families of custom field values, fixed asset entries, group-processing results and
 * metric groups. Ticket is the root of a hierarchy that adds detail by audience. Anonymous tickets
 * carry only the two identifiers, TicketForLogged adds the shared content, TicketForEndUser adds
 * nothing, and TicketForAgent adds priority, timing and device data. Each of the two leaf types
 * with attachments extends one of those. Both custom field families are polymorphic through
 * NJsonSchema's JsonInheritanceConverter, which reads the "type" JSON property to choose the
 * subclass, and each subclass fixes its read-only Type in its constructor.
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
namespace Tallarel.Helpdesk.RestModels.Resources.Tickets
{
  /// <summary>
  /// Reason is the only property without Required, so it may be null.
  /// </summary>
  public class MergedToAnotherTicketLink
  {
    [Required]
    public DateTime DateTime { get; set; }
    public string Reason { get; set; }
    [Required]
    public int TicketDisplayId { get; set; }
    [Required]
    public string TicketSubject { get; set; }
    [Required]
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User User { get; set; }
    [Required]
    public bool TicketDeleted { get; set; }
  }

  /// <summary>
  /// Flat comment search hit that holds the ticket subject, status and display id beside the
  /// comment. CommentCreator is a plain string rather than a User object.
  /// </summary>
  public class TicketCommentSearchResult
  {
    [Required]
    public string Comment { get; set; }
    [Required]
    public DateTime CommentAdded { get; set; }
    [Required]
    public string CommentCreator { get; set; }
    [Required]
    public CommentStatus CommentStatus { get; set; }
    [Required]
    public Guid Id { get; set; }
    [Required]
    public int TicketDisplayId { get; set; }
    [Required]
    public TicketStatus TicketStatus { get; set; }
    [Required]
    public string TicketSubject { get; set; }
  }

  /// <summary>
  /// Older custom field shape with three kinds, where the "type" key picks the subclass. For
  /// example, "Select" yields LegacyTicketCustomSelectField, whose Value is a string array.
  /// </summary>
  [JsonInheritanceConverter(typeof(LegacyTicketCustomBaseField), "type")]
  [JsonInheritance("Text", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.LegacyTicketCustomTextField))]
  [JsonInheritance("Date", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.LegacyTicketCustomDateField))]
  [JsonInheritance("Select", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.LegacyTicketCustomSelectField))]
  public abstract class LegacyTicketCustomBaseField
  {
    protected LegacyTicketCustomBaseField(CustomFieldType type)
    {
      this.Type = type;
    }
    [Required]
    public string Label { get; set; }
    /// <summary>
    /// It has no setter, so JSON input cannot change it. The subclass constructor sets it, which
    /// keeps Type equal to the kind the class stands for.
    /// </summary>
    [Required]
    public CustomFieldType Type { get; }
  }

  public class LegacyTicketCustomTextField : LegacyTicketCustomBaseField
  {
    public LegacyTicketCustomTextField()
      : base(CustomFieldType.Text)
    {
    }
    public string Value { get; set; }
  }

  public class LegacyTicketCustomDateField : LegacyTicketCustomBaseField
  {
    public LegacyTicketCustomDateField()
      : base(CustomFieldType.Date)
    {
    }
    /// <summary>
    /// Legacy date values keep a time part as DateTime, unlike the newer Date model, which uses
    /// DateOnly.
    /// </summary>
    public DateTime? Value { get; set; }
  }

  public class LegacyTicketCustomSelectField : LegacyTicketCustomBaseField
  {
    public LegacyTicketCustomSelectField()
      : base(CustomFieldType.Select)
    {
    }
    public string[] Value { get; set; }
  }

  /// <summary>
  /// Groups legacy fields under IdForm. Fields is typed as the base class, so each element is
  /// serialized with its own discriminator.
  /// </summary>
  public class LegacyTicketCustomFieldFormModel
  {
    public string IdForm { get; set; }
    public Tallarel.Helpdesk.RestModels.Resources.Tickets.LegacyTicketCustomBaseField[] Fields { get; set; }
  }

  /// <summary>
  /// Current custom field shape with eight kinds, in which each value is keyed by CustomFieldId
  /// rather than by a label. For example, a "NumberInt" entry becomes
  /// TicketCustomNumberIntFieldModel, and if the JSON carries no value, its Value stays null.
  /// </summary>
  [JsonInheritanceConverter(typeof(TicketCustomFieldModel), "type")]
  [JsonInheritance("Text", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomTextFieldModel))]
  [JsonInheritance("Select", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomSelectFieldModel))]
  [JsonInheritance("MultiSelect", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomMultiSelectFieldModel))]
  [JsonInheritance("NumberInt", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomNumberIntFieldModel))]
  [JsonInheritance("NumberDecimal", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomNumberDecimalFieldModel))]
  [JsonInheritance("Bool", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomBoolFieldModel))]
  [JsonInheritance("Date", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomDateFieldModel))]
  [JsonInheritance("DateTime", typeof(Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomDateTimeFieldModel))]
  public abstract class TicketCustomFieldModel
  {
    protected TicketCustomFieldModel(CustomFieldType type)
    {
      this.Type = type;
    }
    [Required]
    public Guid CustomFieldId { get; set; }
    /// <summary>
    /// Read-only like the legacy Type: a TicketCustomBoolFieldModel always reports
    /// CustomFieldType.Bool, whatever the incoming JSON says.
    /// </summary>
    [Required]
    public CustomFieldType Type { get; }
  }

  public class TicketCustomTextFieldModel : TicketCustomFieldModel
  {
    public TicketCustomTextFieldModel()
      : base(CustomFieldType.Text)
    {
    }
    /// <summary>
    /// Every Value in this family is nullable or a reference and none is Required, so a field can
    /// be present with no value.
    /// </summary>
    public string Value { get; set; }
  }

  public class TicketCustomSelectFieldModel : TicketCustomFieldModel
  {
    public TicketCustomSelectFieldModel()
      : base(CustomFieldType.Select)
    {
    }
    /// <summary>
    /// Select stores one string, while MultiSelect below stores a List&lt;string&gt;.
    /// </summary>
    public string Value { get; set; }
  }

  public class TicketCustomMultiSelectFieldModel : TicketCustomFieldModel
  {
    public TicketCustomMultiSelectFieldModel()
      : base(CustomFieldType.MultiSelect)
    {
    }
    public List<string> Value { get; set; }
  }

  public class TicketCustomNumberIntFieldModel : TicketCustomFieldModel
  {
    public TicketCustomNumberIntFieldModel()
      : base(CustomFieldType.NumberInt)
    {
    }
    public int? Value { get; set; }
  }

  public class TicketCustomNumberDecimalFieldModel : TicketCustomFieldModel
  {
    public TicketCustomNumberDecimalFieldModel()
      : base(CustomFieldType.NumberDecimal)
    {
    }
    public decimal? Value { get; set; }
  }

  public class TicketCustomBoolFieldModel : TicketCustomFieldModel
  {
    public TicketCustomBoolFieldModel()
      : base(CustomFieldType.Bool)
    {
    }
    public bool? Value { get; set; }
  }

  public class TicketCustomDateFieldModel : TicketCustomFieldModel
  {
    public TicketCustomDateFieldModel()
      : base(CustomFieldType.Date)
    {
    }
    /// <summary>
    /// DateOnly carries no time of day, and the DateTime model below keeps one.
    /// </summary>
    public Nullable<DateOnly> Value { get; set; }
  }

  public class TicketCustomDateTimeFieldModel : TicketCustomFieldModel
  {
    public TicketCustomDateTimeFieldModel()
      : base(CustomFieldType.DateTime)
    {
    }
    public DateTime? Value { get; set; }
  }

  public class TicketCustomFieldsModel
  {
    /// <summary>
    /// Required rejects a null list but accepts an empty one.
    /// </summary>
    [Required]
    public List<Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomFieldModel> Fields { get; set; }
  }

  /// <summary>
  /// HasAccess and Details are independent properties, and this type does not link them.
  /// </summary>
  public class TicketFixedAssetModel
  {
    [Required]
    public bool HasAccess { get; set; }
    [Required]
    public Tallarel.Helpdesk.RestModels.FixedAssets.FixedAssetDto Details { get; set; }
  }

  /// <summary>
  /// Neither sequence is Required, so either may be null as well as empty.
  /// </summary>
  public class TicketGroupConverterResult
  {
    public IEnumerable<TicketCommentAddedEvent> CommentAddedEvents { get; set; }
    public IEnumerable<Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketGroupProcessingErrors> GroupProcessingErrors { get; set; }
  }

  /// <summary>
  /// Each error names its ticket by the string TicketId and gives ErrorType as free text rather
  /// than as an enum.
  /// </summary>
  public class TicketGroupProcessingErrors
  {
    [Required]
    public string ErrorType { get; set; }
    [Required]
    public string TicketId { get; set; }
  }

  /// <summary>
  /// Key is a string and Group holds the TicketMetric items under it. An empty Group passes
  /// Required.
  /// </summary>
  public class TicketMetricGroup
  {
    [Required]
    public IEnumerable<TicketMetric> Group { get; set; }
    [Required]
    public string Key { get; set; }
  }

  /// <summary>
  /// Root of the ticket hierarchy: every ticket payload carries the string Id and the integer
  /// DisplayId.
  /// </summary>
  public abstract class Ticket
  {
    [Required]
    public int DisplayId { get; set; }
    [Required]
    public string Id { get; set; }
  }

  /// <summary>
  /// It adds nothing, so an anonymous payload exposes only Id and DisplayId.
  /// </summary>
  public class TicketForAnonymousUser : Tallarel.Helpdesk.RestModels.Resources.Tickets.Ticket
  {
  }

  /// <summary>
  /// It is abstract, so it cannot be instantiated. Serializing a subclass writes these shared
  /// fields plus that subclass's own.
  /// </summary>
  public abstract class TicketForLogged : Tallarel.Helpdesk.RestModels.Resources.Tickets.Ticket
  {
    /// <summary>
    /// Assignee, CreatorUser and Requester lack Required, so each may be null.
    /// </summary>
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User Assignee { get; set; }
    [Required]
    public Tallarel.Helpdesk.RestModels.Resources.Categories.CategoryWithCategoryFolder Category { get; set; }
    [Required]
    public DateTime CreationDate { get; set; }
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User CreatorUser { get; set; }
    public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketCustomFieldsModel CustomFields { get; set; }
    /// <summary>
    /// Required rejects a null array, but an empty array passes.
    /// </summary>
    [Required]
    public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketFixedAssetModel[] FixedAssets { get; set; }
    public string Description { get; set; }
    [Required]
    public DateTime LastUpdateDate { get; set; }
    public Tallarel.Helpdesk.RestModels.Resources.Tickets.MergedToAnotherTicketLink MergedWith { get; set; }
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User Requester { get; set; }
    public Nullable<DateTime> StartDate { get; set; }
    [Required]
    public TicketStatus Status { get; set; }
    [Required]
    public string Subject { get; set; }
    [Required]
    public bool UpdatedSinceLastRead { get; set; }
    [Required]
    public bool HasApprovePath { get; set; }
    /// <summary>
    /// Although the property is declared nullable, Required makes DataAnnotations validation fail
    /// when it is null.
    /// </summary>
    [Required]
    public Nullable<Tallarel.Helpdesk.DomainModel.Approvals.ApprovalResultType> ApprovalDecisionResult { get; set; }
  }

  /// <summary>
  /// Declares nothing beyond TicketForLogged but is concrete, and it is the base of TicketForAgent
  /// and TicketForEndUserWithAttachments.
  /// </summary>
  public class TicketForEndUser : Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketForLogged
  {
  }

  /// <summary>
  /// Agent view that adds FinishDate, an optional overrun metric event, Priority, an optional
  /// related device and WorkingTime, whose unit this type does not state.
  /// </summary>
  public class TicketForAgent : Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketForEndUser
  {
    public Nullable<DateTime> FinishDate { get; set; }
    public TicketMetricEvent OverRunMetricEvent { get; set; }
    [Required]
    public Tallarel.Helpdesk.RestModels.Resources.Priorities.Priority Priority { get; set; }
    public Tallarel.HelpDesk.Domain.Model.Devices.Rest.Device RelatedDevice { get; set; }
    [Required]
    public int WorkingTime { get; set; }
  }

  /// <summary>
  /// Attachments and Images are declared again in TicketForAgentWithAttachments, because that class
  /// descends from TicketForAgent, not from this one. Code that checks for this type will therefore
  /// not match the agent variant.
  /// </summary>
  public class TicketForEndUserWithAttachments : Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketForEndUser
  {
    /// <summary>
    /// Both lists are Required, so they must not be null, though they may be empty.
    /// </summary>
    [Required]
    public List<Tallarel.Helpdesk.RestModels.Resources.Files.File> Attachments { get; set; }
    [Required]
    public List<Tallarel.Helpdesk.RestModels.Resources.Files.File> Images { get; set; }
  }

  public class TicketForAgentWithAttachments : Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketForAgent
  {
    [Required]
    public List<Tallarel.Helpdesk.RestModels.Resources.Files.File> Attachments { get; set; }
    [Required]
    public List<Tallarel.Helpdesk.RestModels.Resources.Files.File> Images { get; set; }
  }
}
#pragma warning restore
