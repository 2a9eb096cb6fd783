/*
 * Holds ticket assignments as plain REST data with no behaviour. SimpleTicketAssignment carries
 * the id and two flags. TicketAssignment inherits those and adds the conditions, their quantifier
 * and the user, so code that accepts the simple shape also accepts the full one. Compiler warnings
 * stay off from here to the matching restore at the end.
 */
#pragma warning disable

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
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
  /// Minimal assignment rule. Deleted and IsActive are separate flags, so a rule can be inactive
  /// without being deleted.
  /// </summary>
  public class SimpleTicketAssignment
  {
    /// <summary>
    /// On a bool, Required only marks the member for validation and schema output. An unset bool
    /// still reads false, never null.
    /// </summary>
    [Required]
    public bool Deleted { get; set; }
    /// <summary>
    /// Id is a string here, while several other REST shapes use a Guid. With default settings,
    /// Required rejects null, empty and whitespace-only strings.
    /// </summary>
    [Required]
    public string Id { get; set; }
    [Required]
    public bool IsActive { get; set; }
  }

  /// <summary>
  /// Because it derives from SimpleTicketAssignment, serialized output carries Deleted, Id and
  /// IsActive alongside the members declared here.
  /// </summary>
  public class TicketAssignment : Tallarel.Helpdesk.RestModels.Resources.Tickets.SimpleTicketAssignment
  {
    /// <summary>
    /// Conditions are combined according to Quantifier, and User is the person the rule assigns
    /// tickets to. An empty Conditions sequence passes the Required check.
    /// </summary>
    [Required]
    public IEnumerable<Tallarel.Helpdesk.RestModels.New.TicketAssignment.BaseTicketAssignmentConditionGetModel> Conditions { get; set; }
    [Required]
    public QuantifierTicketAssignment Quantifier { get; set; }
    /// <summary>
    /// User uses the extended user shape rather than the plain User found in most other models
    /// here. A null User fails Required validation.
    /// </summary>
    [Required]
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.UserExtended User { get; set; }
  }
}
#pragma warning restore
