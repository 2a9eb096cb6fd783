/*
 * Defines four shapes of an article record for REST payloads, from full to minimal. Article
 * carries content, files and audit data, and ArticleSimpleItem drops the custom settings and the
 * attachment and image lists. ArticleSearchResult keeps identity, status, title and the last
 * update, while ArticleSimple keeps identity, status, title and a Deleted flag. The types hold
 * only auto-properties and no logic, so their values are whatever the builder or the JSON
 * deserializer put there. Required attributes act only where DataAnnotations validation runs: they
 * reject a null reference or a null, empty or whitespace-only string. On int, bool, DateTime or
 * enum properties they never fail, because those cannot be null.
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
namespace Tallarel.Helpdesk.RestModels.Resources.Articles
{
  /// <summary>
  /// Full article view and the only shape here with CustomSettings, Attachments and Images.
  /// </summary>
  public class Article
  {
    /// <summary>
    /// Id is a string key and DisplayId is a separate integer. Both travel together, and neither is
    /// computed from the other here.
    /// </summary>
    [Required]
    public string Id { get; set; }
    [Required]
    public int DisplayId { get; set; }
    [Required]
    public ArticleStatus Status { get; set; }
    [Required]
    public Tallarel.Helpdesk.RestModels.Resources.Categories.Category Category { get; set; }
    [Required]
    public string Title { get; set; }
    [Required]
    public string Content { get; set; }
    /// <summary>
    /// It has no Required attribute, so null passes validation, and this type does not fix the
    /// string's format.
    /// </summary>
    public string CustomSettings { get; set; }
    /// <summary>
    /// Cover and OriginalCover are both optional File references, and either may be null without
    /// the other.
    /// </summary>
    public Tallarel.Helpdesk.RestModels.Resources.Files.File Cover { get; set; }
    public Tallarel.Helpdesk.RestModels.Resources.Files.File OriginalCover { get; set; }
    /// <summary>
    /// Neither list is Required, so a consumer must handle null as well as an empty list.
    /// </summary>
    public List<Tallarel.Helpdesk.RestModels.Resources.Files.File> Attachments { get; set; }
    public List<Tallarel.Helpdesk.RestModels.Resources.Files.File> Images { get; set; }
    [Required]
    public DateTime CreationDate { get; set; }
    [Required]
    public DateTime LastUpdateDate { get; set; }
    [Required]
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User LastUpdateUser { get; set; }
    [Required]
    public bool Deleted { get; set; }
    [Required]
    public int ViewCount { get; set; }
  }

  public class ArticleSearchResult
  {
    [Required]
    public int DisplayId { get; set; }
    [Required]
    public string Id { get; set; }
    [Required]
    public DateTime LastUpdateDate { get; set; }
    [Required]
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User LastUpdateUser { get; set; }
    [Required]
    public ArticleStatus Status { get; set; }
    [Required]
    public string Title { get; set; }
  }

  /// <summary>
  /// Lightest reference to an article. Unlike the other shapes, its DisplayId is nullable and its
  /// Title is optional, so both can be absent.
  /// </summary>
  public class ArticleSimple
  {
    [Required]
    public bool Deleted { get; set; }
    /// <summary>
    /// Because it is nullable, a payload without this value leaves it null rather than 0, as an int
    /// would.
    /// </summary>
    public Nullable<int> DisplayId { get; set; }
    [Required]
    public string Id { get; set; }
    [Required]
    public ArticleStatus Status { get; set; }
    public string Title { get; set; }
  }

  /// <summary>
  /// Same fields as Article minus CustomSettings, Attachments and Images, so a list of these
  /// carries no file collections.
  /// </summary>
  public class ArticleSimpleItem
  {
    [Required]
    public string Id { get; set; }
    [Required]
    public int DisplayId { get; set; }
    [Required]
    public ArticleStatus Status { get; set; }
    [Required]
    public Tallarel.Helpdesk.RestModels.Resources.Categories.Category Category { get; set; }
    [Required]
    public string Title { get; set; }
    [Required]
    public string Content { get; set; }
    public Tallarel.Helpdesk.RestModels.Resources.Files.File Cover { get; set; }
    public Tallarel.Helpdesk.RestModels.Resources.Files.File OriginalCover { get; set; }
    [Required]
    public int ViewCount { get; set; }
    [Required]
    public bool Deleted { get; set; }
    [Required]
    public DateTime CreationDate { get; set; }
    [Required]
    public DateTime LastUpdateDate { get; set; }
    [Required]
    public Tallarel.HelpDesk.Domain.Model.Users.Rest.User LastUpdateUser { get; set; }
  }
}
#pragma warning restore
