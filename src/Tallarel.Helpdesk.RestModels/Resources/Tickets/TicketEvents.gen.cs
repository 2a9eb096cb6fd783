/*
 * Carries aggregate counts of ticket events for REST payloads. TicketEventStats bundles an
 * assignee breakdown, an initiator breakdown and two string-keyed count maps named From and Type.
 * No property is Required, so any nested object or dictionary may be null and each plain counter
 * defaults to 0.
 */
#pragma warning disable

using System;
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
  public class AssigneeTicketEventStats
  {
    public int All { get; set; }
    /// <summary>
    /// Maps an integer key to a count. Newtonsoft.Json writes integer dictionary keys as JSON
    /// property names, so a key 12 with count 3 appears as "12": 3.
    /// </summary>
    public Dictionary<int, int> AssigneesReplacedByMe { get; set; }
    public int Me { get; set; }
  }

  public class TicketEventInitiatorsStats
  {
    /// <summary>
    /// System holds a single count, while Users splits its counts by integer key.
    /// </summary>
    public int System { get; set; }
    public Dictionary<int, int> Users { get; set; }
  }

  public class TicketEventStats
  {
    public Tallarel.Helpdesk.RestModels.Resources.Tickets.AssigneeTicketEventStats Assignee { get; set; }
    /// <summary>
    /// From and Type map string keys to counts, and this type does not fix the set of keys.
    /// </summary>
    public Dictionary<string, int> From { get; set; }
    public Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEventInitiatorsStats Initiators { get; set; }
    public Dictionary<string, int> Type { get; set; }
  }
}
#pragma warning restore
