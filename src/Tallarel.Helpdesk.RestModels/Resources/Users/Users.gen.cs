/*
 * Describes user-related REST payloads: absence periods with a replacement user, user groups, and
 * ticket visibility settings. Visibility settings pair a TicketVisibilityMode with an optional
 * UserTicketVisibilityConditions, which holds an array of polymorphic conditions plus a
 * Quantifier. The per-user variant adds an Id and the User it applies to. Conditions go through
 * NJsonSchema's JsonInheritanceConverter, which uses the "type" JSON property to choose the
 * category or requester-group subclass.
 */
#pragma warning disable

using System;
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
namespace Tallarel.Helpdesk.RestModels.Resources.Users
{
  /// <summary>
  /// Both users are Required. StartDate and EndDate are plain DateTime values, and this type does
  /// not check their order.
  /// </summary>
  public class Absence
  {
    [Required]
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User AbsentUser { get; set; }
    [Required]
    public string Color { get; set; }
    [Required]
    public DateTime EndDate { get; set; }
    /// <summary>
    /// ExtendedAccessToTickets is a flag on the absence itself, and AbsenceForAdmin adds a separate
    /// ReplacementUserHasAccessToTickets flag.
    /// </summary>
    [Required]
    public bool ExtendedAccessToTickets { get; set; }
    [Required]
    public string Id { get; set; }
    [Required]
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User ReplacementUser { get; set; }
    [Required]
    public DateTime StartDate { get; set; }
  }

  public class AbsenceForAdmin : Absence
  {
    [Required]
    public bool ReplacementUserHasAccessToTickets { get; set; }
  }

  public class DefaultTicketVisibilitySettings
  {
    [Required]
    public TicketVisibilityMode Mode { get; set; }
    /// <summary>
    /// It has no Required attribute, so Mode may be sent with Settings set to null.
    /// </summary>
    public UserTicketVisibilityConditions Settings { get; set; }
  }

  public class UserCategoriesVisibilityCondition : UserTicketVisibilityCondition
  {
    /// <summary>
    /// The constructor presets Type to Category, which matches the discriminator key that selects
    /// this class, so an instance built in code already reports the right condition type.
    /// </summary>
    public UserCategoriesVisibilityCondition()
      : base()
    {
      this.Type = TicketAssignmentConditionSimpleType.Category;
    }
    /// <summary>
    /// Arguments holds full Category objects, and an empty array still passes Required.
    /// </summary>
    [Required]
    public Tallarel.Helpdesk.RestModels.Resources.Categories.Category[] Arguments { get; set; }
  }

  /// <summary>
  /// Id is an int here, unlike the Guid and string ids elsewhere in these models. Description is
  /// the only optional property.
  /// </summary>
  public class UserGroup
  {
    [Required]
    public bool Deleted { get; set; }
    public string Description { get; set; }
    [Required]
    public int Id { get; set; }
    [Required]
    public bool IsImportedFromActiveDirectory { get; set; }
    [Required]
    public string Name { get; set; }
  }

  public class UserGroupVisibilityCondition : UserTicketVisibilityCondition
  {
    /// <summary>
    /// Presets Type to RequesterUserGroup, the same name as its discriminator key.
    /// </summary>
    public UserGroupVisibilityCondition()
      : base()
    {
      this.Type = TicketAssignmentConditionSimpleType.RequesterUserGroup;
    }
    [Required]
    public UserGroup[] Arguments { get; set; }
  }

  /// <summary>
  /// Inherits Mode and Settings and adds the Id of this settings record and the User it belongs to.
  /// </summary>
  public class UserTicketVisibilitySettings : DefaultTicketVisibilitySettings
  {
    [Required]
    public Guid Id { get; set; }
    [Required]
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User User { get; set; }
  }

  [JsonInheritanceConverter(typeof(UserTicketVisibilityCondition), "type")]
  [JsonInheritance("Category", typeof(Tallarel.Helpdesk.RestModels.Resources.Users.UserCategoriesVisibilityCondition))]
  [JsonInheritance("RequesterUserGroup", typeof(Tallarel.Helpdesk.RestModels.Resources.Users.UserGroupVisibilityCondition))]
  public abstract class UserTicketVisibilityCondition
  {
    [Required]
    public Operator Operator { get; set; }
    /// <summary>
    /// Type is settable, so code can change it after the constructor has set it. When reading JSON,
    /// the discriminator key, not this property, picks the subclass.
    /// </summary>
    [Required]
    public TicketAssignmentConditionSimpleType Type { get; set; }
  }

  public class UserTicketVisibilityConditions
  {
    /// <summary>
    /// Each condition has its own Operator, while Quantifier is a single ConditionOperator beside
    /// the array. An empty array passes Required.
    /// </summary>
    [Required]
    public UserTicketVisibilityCondition[] Conditions { get; set; }
    [Required]
    public ConditionOperator Quantifier { get; set; }
  }
}
#pragma warning restore
