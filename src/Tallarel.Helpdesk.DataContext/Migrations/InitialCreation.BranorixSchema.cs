/*
 * Builds the helpdesk's branorix schema in an empty database and removes it again. Up creates 28
 * tables, each with a primary key. The tables that point at Tickets, Absence or FilesStore also
 * get foreign keys and indexes, and thirteen tables carry EntityFramework.DynamicFilters
 * annotations. Down works in three passes: it drops all foreign keys, then all indexes, then all
 * tables, so by the time a table is dropped nothing references it. Up and Down must change
 * together: a key, index, table or annotation added to one needs its counterpart in the other. The
 * other part of the class, in InitialCreation.Designer.cs, supplies the migration's Id and target
 * model through IMigrationMetadata.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Migrations;
    
    public partial class InitialCreation : DbMigration
    {
        /// <summary>
        /// Creates every table in the branorix schema, together with its keys, indexes and
        /// EntityFramework.DynamicFilters annotations. The annotations record the filter
        /// definitions in the migration model, and Down removes the same ones.
        /// </summary>
        public override void Up()
        {
            // Each attachment row belongs to one ticket, and that foreign key cascades, so
            // deleting a ticket deletes its attachment rows in the database. The FilesStore_ID
            // link has no cascade and may be null. CommentID, KbArticleID, ChatMessageID and
            // ApprovalSignatureID have no foreign key, so the database checks them against no
            // table. Both foreign-key columns get their own unnamed index, which Down later finds
            // by column name.
            CreateTable(
                "branorix.Attachments",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        TicketID = c.Guid(nullable: false),
                        FileRealName = c.String(storeType: "nvarchar2"),
                        CommentID = c.Int(nullable: false, defaultValue: 0),
                        KbArticleID = c.Int(),
                        IsForWorker = c.Boolean(nullable: false, defaultValue: false),
                        ChatMessageID = c.Guid(),
                        ApprovalSignatureID = c.Guid(),
                        FileName = c.String(maxLength: 128, storeType: "nvarchar2"),
                        ContentType = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Size = c.String(maxLength: 128, storeType: "nvarchar2"),
                        AddedByWorker = c.Int(nullable: false, defaultValue: 0),
                        FilesStore_ID = c.Guid(),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_Ticket_exists",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("branorix.Tickets", t => t.TicketID, cascadeDelete: true)
                .ForeignKey("branorix.FilesStore", t => t.FilesStore_ID)
                .Index(t => t.TicketID)
                .Index(t => t.FilesStore_ID);
            
            // Six tables reference Tickets.ID, all through cascading foreign keys. CategoryID and
            // PriorityID are required Guids but have no foreign key, so the database does not
            // check them against Categories or Priority. ParentTicketID, ApprovalReferenceId and
            // the other optional Guids are unchecked as well. Required columns without a default,
            // such as TicketType, DateAdded, IsRead, CategoryID and PriorityID, must be set on
            // every insert. CaseId, CaseStatus, SupportAlert, IssueSourceType and RequestType take
            // their defaults when an insert omits them.
            CreateTable(
                "branorix.Tickets",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        ParentTicketID = c.Guid(),
                        TicketType = c.Int(nullable: false),
                        WorkerID = c.String(maxLength: 128, storeType: "nvarchar2"),
                        UserID = c.String(maxLength: 128, storeType: "nvarchar2"),
                        CaseId = c.Int(nullable: false, defaultValue: 0),
                        TicketTitle = c.String(maxLength: 250, storeType: "nvarchar2"),
                        TicketText = c.String(maxLength: 2147483647, storeType: "nvarchar2"),
                        DateAdded = c.DateTime(nullable: false, precision: 0),
                        CategoryID = c.Guid(nullable: false),
                        CaseStatus = c.Int(nullable: false, defaultValue: 0),
                        PriorityID = c.Guid(nullable: false),
                        TicketHistoryID = c.Guid(),
                        SupportProvider = c.String(maxLength: 128, storeType: "nvarchar2"),
                        SupportAlert = c.Int(nullable: false, defaultValue: 0),
                        RequestType = c.String(nullable: false, maxLength: 2000, defaultValue: "IssueOrProblemReport", storeType: "nvarchar2"),
                        ApprovalReferenceId = c.Guid(),
                        Poll = c.String(maxLength: 128, storeType: "nvarchar2"),
                        ContactNotificationAddress = c.String(maxLength: 250, storeType: "nvarchar2"),
                        IsRead = c.Boolean(nullable: false),
                        IncomingMailMessageId = c.String(maxLength: 250, storeType: "nvarchar2"),
                        IncomingMailInReplyToId = c.String(maxLength: 250, storeType: "nvarchar2"),
                        IncomingMailSubject = c.String(maxLength: 250, storeType: "nvarchar2"),
                        IncomingMailReference = c.String(maxLength: 250, storeType: "nvarchar2"),
                        IssueSourceType = c.Int(nullable: false, defaultValue: 0),
                        FormSchemaId = c.Guid(),
                        CustomFormId = c.Guid(),
                        PollingItemID = c.Int(),
                        ReminderId = c.Guid(),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_Ticket_ClosedOrDeletedStatus",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                    { 
                        "DynamicFilter_Ticket_NotClosed",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                    { 
                        "DynamicFilter_Ticket_NotDeleted",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Each row links a ticket to a WorkerID with an AffiliateType and a required link
            // time. There is no unique constraint, so the same worker can be linked to the same
            // ticket more than once. Rows are deleted with their ticket through the cascading
            // foreign key.
            CreateTable(
                "branorix.TicketAfiliate",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        TicketID = c.Guid(nullable: false),
                        WorkerID = c.String(maxLength: 128, storeType: "nvarchar2"),
                        AffiliateType = c.Int(nullable: false),
                        DateAffiliated = c.DateTime(nullable: false, precision: 0),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("branorix.Tickets", t => t.TicketID, cascadeDelete: true)
                .Index(t => t.TicketID);
            
            // Comment rows are deleted with their ticket by the cascading foreign key. WorkerID
            // and UserID are optional strings of up to 128 characters, the same length as the key
            // columns of Users, Manager and Workers, but no foreign key ties them to those tables.
            // AddedByWorker and AddedAt are required with no default, so every insert must set
            // them.
            CreateTable(
                "branorix.Comments",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        TicketID = c.Guid(nullable: false),
                        WorkerID = c.String(maxLength: 128, storeType: "nvarchar2"),
                        UserID = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Text = c.String(maxLength: 2147483647, storeType: "nvarchar2"),
                        AddedByWorker = c.Int(nullable: false),
                        AddedAt = c.DateTime(nullable: false, precision: 0),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_Comment_NotDeleted",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("branorix.Tickets", t => t.TicketID, cascadeDelete: true)
                .Index(t => t.TicketID);
            
            // TicketID is required but has neither a foreign key nor an index. Deleting a ticket
            // therefore leaves these rows in place, and no index supports lookups by ticket.
            // NewValue and OriginalValue are capped at 100 characters, and CommentID is an
            // unchecked int.
            CreateTable(
                "branorix.CommentPropertyChanges",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        NewValue = c.String(maxLength: 100, storeType: "nvarchar2"),
                        OriginalValue = c.String(maxLength: 100, storeType: "nvarchar2"),
                        EndDate = c.DateTime(precision: 0),
                        CommentID = c.Int(),
                        TicketID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Users, Manager and Workers are created with the same thirteen columns, lengths and
            // key, so a change to one layout has to be made to the others by hand. The key is a
            // required string of up to 128 characters. Activation is required and limited to 10
            // characters, RealmId is required with a default, and Picture has no maxLength, so its
            // size is left to the provider.
            CreateTable(
                "branorix.Users",
                c => new
                    {
                        Tallarel_Helpdesk_User_ID = c.String(nullable: false, maxLength: 128, storeType: "nvarchar2"),
                        Activation = c.String(nullable: false, maxLength: 10, storeType: "nvarchar2"),
                        FullName = c.String(maxLength: 100, storeType: "nvarchar2"),
                        Country = c.String(maxLength: 100, storeType: "nvarchar2"),
                        OrganizationID = c.Guid(),
                        NotificationAddress = c.String(maxLength: 128, storeType: "nvarchar2"),
                        RealmId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Language = c.String(maxLength: 128, storeType: "nvarchar2"),
                        NotificationLanguage = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Timezone = c.String(maxLength: 128, storeType: "nvarchar2"),
                        UserName = c.String(maxLength: 128, storeType: "nvarchar2"),
                        ExternalId = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Picture = c.String(storeType: "nvarchar2"),
                    })
                .PrimaryKey(t => t.Tallarel_Helpdesk_User_ID);
            
            // Same layout as Users. The database does not require a Manager key to exist in Users,
            // or the reverse.
            CreateTable(
                "branorix.Manager",
                c => new
                    {
                        Tallarel_Helpdesk_User_ID = c.String(nullable: false, maxLength: 128, storeType: "nvarchar2"),
                        Activation = c.String(nullable: false, maxLength: 10, storeType: "nvarchar2"),
                        FullName = c.String(maxLength: 100, storeType: "nvarchar2"),
                        Country = c.String(maxLength: 100, storeType: "nvarchar2"),
                        OrganizationID = c.Guid(),
                        NotificationAddress = c.String(maxLength: 128, storeType: "nvarchar2"),
                        RealmId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Language = c.String(maxLength: 128, storeType: "nvarchar2"),
                        NotificationLanguage = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Timezone = c.String(maxLength: 128, storeType: "nvarchar2"),
                        UserName = c.String(maxLength: 128, storeType: "nvarchar2"),
                        ExternalId = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Picture = c.String(storeType: "nvarchar2"),
                    })
                .PrimaryKey(t => t.Tallarel_Helpdesk_User_ID);
            
            // Same layout again. Tickets, Comments, TicketAfiliate and TicketHistory all have a
            // WorkerID string of the same 128-character length, but none of them is a foreign key
            // to this table.
            CreateTable(
                "branorix.Workers",
                c => new
                    {
                        Tallarel_Helpdesk_User_ID = c.String(nullable: false, maxLength: 128, storeType: "nvarchar2"),
                        Activation = c.String(nullable: false, maxLength: 10, storeType: "nvarchar2"),
                        FullName = c.String(maxLength: 100, storeType: "nvarchar2"),
                        Country = c.String(maxLength: 100, storeType: "nvarchar2"),
                        OrganizationID = c.Guid(),
                        NotificationAddress = c.String(maxLength: 128, storeType: "nvarchar2"),
                        RealmId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Language = c.String(maxLength: 128, storeType: "nvarchar2"),
                        NotificationLanguage = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Timezone = c.String(maxLength: 128, storeType: "nvarchar2"),
                        UserName = c.String(maxLength: 128, storeType: "nvarchar2"),
                        ExternalId = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Picture = c.String(storeType: "nvarchar2"),
                    })
                .PrimaryKey(t => t.Tallarel_Helpdesk_User_ID);
            
            // Notification rows are deleted with their ticket through the cascading foreign key.
            // HasBeenRead becomes false when an insert omits it, while DateAdded must always be
            // supplied. UserName is a free string that no constraint ties to Users.
            CreateTable(
                "branorix.Notifications",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        TicketID = c.Guid(nullable: false),
                        Message = c.String(maxLength: 2147483647, storeType: "nvarchar2"),
                        NotificationType = c.String(maxLength: 128, storeType: "nvarchar2"),
                        UserName = c.String(maxLength: 128, storeType: "nvarchar2"),
                        DateAdded = c.DateTime(nullable: false, precision: 0),
                        HasBeenRead = c.Boolean(nullable: false, defaultValue: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("branorix.Tickets", t => t.TicketID, cascadeDelete: true)
                .Index(t => t.TicketID);
            
            // The foreign-key column here is spelled TicketId, unlike TicketID in the other
            // tables. Down's DropForeignKey and DropIndex calls find the key and the index by
            // column name, so they use the same spelling and must keep matching it.
            CreateTable(
                "branorix.TicketCustomFields",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        TicketId = c.Guid(nullable: false),
                        CustomFieldName = c.String(maxLength: 128, storeType: "nvarchar2"),
                        CustomFieldValue = c.String(maxLength: 128, storeType: "nvarchar2"),
                        CustomFieldPropertyId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("branorix.Tickets", t => t.TicketId, cascadeDelete: true)
                .Index(t => t.TicketId);
            
            // TicketID has no foreign key or index, so history rows remain after their ticket is
            // deleted, unlike comments and notifications. RecordType, RecordValue and
            // OriginalValue are each capped at 128 characters. HasBeenNotified is required with no
            // default, so every insert must set it.
            CreateTable(
                "branorix.TicketHistory",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        TicketID = c.Guid(nullable: false),
                        WorkerID = c.String(maxLength: 128, storeType: "nvarchar2"),
                        RecordType = c.String(maxLength: 128, storeType: "nvarchar2"),
                        RecordValue = c.String(maxLength: 128, storeType: "nvarchar2"),
                        OriginalValue = c.String(maxLength: 128, storeType: "nvarchar2"),
                        HasBeenNotified = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // The unique IX_Description index makes the database reject a second row with a
            // Description that already exists, and Down drops this index by that explicit name.
            // SQLText has no maxLength, so its size is left to the provider.
            CreateTable(
                "branorix.TicketVisibilityConditions",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Description = c.String(maxLength: 128, storeType: "nvarchar2"),
                        SQLText = c.String(storeType: "nvarchar2"),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_TicketVisibilityCondition_ByType",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID)
                .Index(t => t.Description, unique: true, name: "IX_Description" );
            
            // Categories and Priority share one layout: Title is capped at 20 characters, and Mask
            // and AllowedFiles at 250 each. No foreign key links this table to DeletedCategories.
            CreateTable(
                "branorix.Categories",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Title = c.String(maxLength: 20, storeType: "nvarchar2"),
                        Description = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Mask = c.String(maxLength: 250, storeType: "nvarchar2"),
                        AllowedFiles = c.String(maxLength: 250, storeType: "nvarchar2"),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_Category_SoftDelete",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Category_ID is the primary key, so an ID can appear here at most once, and inserting
            // it again fails. When an insert leaves Date_Time_Stamp out, the database fills it
            // from SYSTIMESTAMP, so the caller only has to supply the ID.
            CreateTable(
                "branorix.DeletedCategories",
                c => new
                    {
                        Category_ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Date_Time_Stamp = c.DateTime(nullable: false, precision: 0, defaultValueSql: "SYSTIMESTAMP"),
                    })
                .PrimaryKey(t => t.Category_ID);
            
            // Same columns and limits as Categories. Tickets.PriorityID and
            // KnowledgeBase.ID_Priority are required Guids, but neither is a foreign key to this
            // table.
            CreateTable(
                "branorix.Priority",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Title = c.String(maxLength: 20, storeType: "nvarchar2"),
                        Description = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Mask = c.String(maxLength: 250, storeType: "nvarchar2"),
                        AllowedFiles = c.String(maxLength: 250, storeType: "nvarchar2"),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_Priority_SoftDelete",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Built like DeletedCategories: at most one row per Priority_ID, with the timestamp
            // filled by the database when the insert omits it.
            CreateTable(
                "branorix.DeletedPriority",
                c => new
                    {
                        Priority_ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Date_Time_Stamp = c.DateTime(nullable: false, precision: 0, defaultValueSql: "SYSTIMESTAMP"),
                    })
                .PrimaryKey(t => t.Priority_ID);
            
            // Holds only an optional note of up to 240 characters, and the dated lines in
            // AbsenceLines point back at it.
            CreateTable(
                "branorix.Absence",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Note = c.String(maxLength: 240, storeType: "nvarchar2"),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_Absence_None",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Each line has a required From and To time and is deleted with its absence through
            // the cascading foreign key. Nothing in the schema requires From to precede To, or
            // stops the lines of one absence from overlapping.
            CreateTable(
                "branorix.AbsenceLines",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        AbsenceId = c.Guid(nullable: false),
                        From = c.DateTime(nullable: false, precision: 0),
                        To = c.DateTime(nullable: false, precision: 0),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("branorix.Absence", t => t.AbsenceId, cascadeDelete: true)
                .Index(t => t.AbsenceId);
            
            // From is required and To is optional, so an announcement can have no end time. Order
            // is a required int with no default and no unique constraint, so two announcements can
            // share the same value.
            CreateTable(
                "branorix.Announcements",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Message = c.String(maxLength: 200, storeType: "nvarchar2"),
                        From = c.DateTime(nullable: false, precision: 0),
                        To = c.DateTime(precision: 0),
                        Order = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // File content goes in Blob with the blob store type, next to a name of up to 100
            // characters and a required AddedAt time. Attachments reference this table without
            // cascade, so the database refuses to delete a row that an attachment still references
            // until that link is cleared or the attachment is removed.
            CreateTable(
                "branorix.FilesStore",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Name = c.String(maxLength: 100, storeType: "nvarchar2"),
                        Blob = c.Binary(storeType: "blob"),
                        CaseId = c.Int(nullable: false, defaultValue: 0),
                        AddedAt = c.DateTime(nullable: false, precision: 0),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_File_Exists",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Title, AddedByID, AddedAt, ModifiedAt, AccessLog, ID_Category and ID_Priority are
            // required with no default, while Public defaults to false. PublicationDate is
            // nullable and is the only column given an explicit TIMESTAMP store type. No foreign
            // keys are declared, so ID_Category and ID_Priority are not checked against any table.
            CreateTable(
                "branorix.KnowledgeBase",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        ID_Category = c.Guid(nullable: false),
                        ID_Priority = c.Guid(nullable: false),
                        Title = c.String(nullable: false, maxLength: 250, storeType: "nvarchar2"),
                        Text = c.String(maxLength: 2147483647, storeType: "nvarchar2"),
                        AddedAt = c.DateTime(nullable: false, precision: 0),
                        ModifiedAt = c.DateTime(nullable: false, precision: 0),
                        PublicationDate = c.DateTime(storeType: "TIMESTAMP"),
                        Public = c.Boolean(nullable: false, defaultValue: false),
                        AccessLog = c.Int(nullable: false),
                        AddedByID = c.String(nullable: false, maxLength: 100, storeType: "nvarchar2"),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_KnowledgeBase_NoSoftDeletes",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // AXELinkID, AXENbWorkers, AXENbTickets and IsDepartment are required with no default,
            // so every insert must set them. AddedByID is required and capped at 100 characters.
            // The column costCenterCategory is created with exactly that camel-cased name, and any
            // mapping must match it.
            CreateTable(
                "branorix.DevicesANDDepartments",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        AXELinkID = c.Int(nullable: false),
                        AXEType = c.String(maxLength: 128, storeType: "nvarchar2"),
                        AXEName = c.String(maxLength: 128, storeType: "nvarchar2"),
                        AXENbWorkers = c.Int(nullable: false),
                        AXENbTickets = c.Int(nullable: false),
                        AddedByID = c.String(nullable: false, maxLength: 100, storeType: "nvarchar2"),
                        IsDepartment = c.Boolean(nullable: false),
                        costCenterCategory = c.String(maxLength: 128, storeType: "nvarchar2"),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_DevicesANDDepartments_None",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Key and Value are both optional and capped at 128 characters. No index exists on
            // Key, so the database accepts two rows with the same Key.
            CreateTable(
                "branorix.Settings",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Key = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Value = c.String(maxLength: 128, storeType: "nvarchar2"),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_Setting_None",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Query and Description each allow up to 2000 characters. Time and TimeUnit are
            // required, with TimeUnit a string of up to 200 characters, while TimeUnitText and
            // QueryTypeText are optional.
            CreateTable(
                "branorix.PollingItems",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        Name = c.String(maxLength: 128, storeType: "nvarchar2"),
                        Query = c.String(maxLength: 2000, storeType: "nvarchar2"),
                        Description = c.String(maxLength: 2000, storeType: "nvarchar2"),
                        QueryTypeText = c.String(maxLength: 128, storeType: "nvarchar2"),
                        TimeUnitText = c.String(maxLength: 100, storeType: "nvarchar2"),
                        Time = c.Int(nullable: false),
                        TimeUnit = c.String(nullable: false, maxLength: 200, storeType: "nvarchar2"),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_PollingItem_Exists",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Holds only its key column, along with one DynamicFilters annotation.
            CreateTable(
                "branorix.Chats",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                    },
                annotations: new Dictionary<string, object>
                {
                    { 
                        "DynamicFilter_Chat_OnlyAllowedTicketChats",
                        "EntityFramework.DynamicFilters.DynamicFilterDefinition"
                    },
                })
                .PrimaryKey(t => t.ID);
            
            // Action rows are deleted with their ticket through the cascading foreign key. Instead
            // of a single-column index on TicketID, the composite IX_TicketColumns index starts
            // with TicketID and then Value and DateAdded, so it also serves lookups by ticket
            // alone. Down drops it by that name rather than by a column list.
            CreateTable(
                "branorix.AutomationActions",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        TicketID = c.Guid(nullable: false),
                        Value = c.String(maxLength: 100, storeType: "nvarchar2"),
                        DateAdded = c.DateTime(nullable: false, precision: 0),
                        ExternalTaskId = c.String(maxLength: 128, storeType: "nvarchar2"),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("branorix.Tickets", t => t.TicketID, cascadeDelete: true)
                .Index(t => new { t.TicketID, t.Value, t.DateAdded }, name: "IX_TicketColumns" );
            
            // Apart from ID, DateAdded, Order, IsActive, ExecutionCount, Discriminator and
            // RealmId, every column here is nullable, so a row can leave any of the others empty.
            // No string column in this table has a storeType, and only Discriminator has a
            // maxLength, so their types come from the provider's default mapping rather than the
            // nvarchar2 used elsewhere. DateAdded has no precision argument, so it gets the
            // provider's default instead of the 0 used on other dates.
            CreateTable(
                "branorix.AutomationRules",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        DateAdded = c.DateTime(nullable: false),
                        Order = c.Int(nullable: false, defaultValue: 0),
                        TriggerType = c.Int(),
                        IsActive = c.Boolean(nullable: false, defaultValue: false),
                        ExecutionCount = c.Int(nullable: false, defaultValue: 0),
                        CategoryID = c.Guid(),
                        PriorityID = c.Guid(),
                        Name = c.String(),
                        StopOnMatch = c.Boolean(),
                        TicketStatus = c.Int(),
                        TimeValue = c.Int(),
                        TimeUnit = c.Int(),
                        Title = c.String(),
                        Description = c.String(),
                        SourceCategoryID = c.Guid(),
                        TargetCategoryID = c.Guid(),
                        WorkerID = c.String(),
                        UserID = c.String(),
                        SourcePriorityID = c.Guid(),
                        Subject = c.String(),
                        Message = c.String(),
                        Recipients = c.String(),
                        TicketID = c.Guid(),
                        TemplateID = c.Guid(),
                        ConditionField = c.String(),
                        ConditionOperator = c.String(),
                        ConditionValue = c.String(),
                        ActionField = c.String(),
                        ActionValue = c.String(),
                        EmailAddress = c.String(),
                        NotificationLanguage = c.String(),
                        DepartmentID = c.Guid(),
                        DepartmentName = c.String(),
                        DeviceID = c.Guid(),
                        DeviceLinkID = c.Int(),
                        DeviceName = c.String(),
                        FormSchemaId = c.Guid(),
                        CustomFormId = c.Guid(),
                        RequestType = c.Int(),
                        CustomFieldName = c.String(),
                        CustomFieldPropertyId = c.Guid(),
                        ServiceLevelAgreementID = c.Guid(),
                        Schedule = c.String(),
                        RequestMethod = c.String(),
                        RequestBody = c.String(),
                        RequestHeaders = c.String(),
                        CommentText = c.String(),
                        Tags = c.String(),
                        IssueSourceType = c.Int(),
                        AffiliateType = c.Int(),
                        MailSubject = c.String(),
                        MailBody = c.String(),
                        ReminderValue = c.Int(),
                        ReminderUnit = c.Int(),
                        ExternalTaskId = c.String(),
                        ExternalSystem = c.String(),
                        RetryCount = c.Int(),
                        RetryInterval = c.Int(),
                        Discriminator = c.String(nullable: false, maxLength: 128, defaultValue: ""),
                        RealmId = c.Guid(nullable: false, defaultValue: Guid.Empty),
                    })
                .PrimaryKey(t => t.ID);
            
            // AutomationRuleID and StepOrder are required, but there is no foreign key or index to
            // AutomationRules. Deleting or dropping a rule therefore leaves its steps in place,
            // and nothing stops two steps of one rule from sharing a StepOrder.
            CreateTable(
                "branorix.AutomationRuleSteps",
                c => new
                    {
                        ID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        AutomationRuleID = c.Guid(nullable: false, defaultValue: Guid.Empty),
                        StepOrder = c.Int(nullable: false),
                        Value = c.String(),
                    })
                .PrimaryKey(t => t.ID);

        }
        
        /// <summary>
        /// Every call here finds its target by the names Up created it with: table name, column
        /// name or explicit index name. Renaming a table, column or index in Up needs the same
        /// change here, or the rollback will not find the object.
        /// </summary>
        public override void Down()
        {
            // DropForeignKey finds each constraint from the dependent table, its column and the
            // principal table. These three values must match the ForeignKey calls in Up, and all
            // eight constraints from Up are listed here.
            DropForeignKey("branorix.AutomationActions", "TicketID", "branorix.Tickets");
            DropForeignKey("branorix.AbsenceLines", "AbsenceId", "branorix.Absence");
            DropForeignKey("branorix.Comments", "TicketID", "branorix.Tickets");
            DropForeignKey("branorix.TicketCustomFields", "TicketId", "branorix.Tickets");
            DropForeignKey("branorix.Notifications", "TicketID", "branorix.Tickets");
            // This link has no cascade in Up, but it must still go before FilesStore or
            // Attachments is dropped.
            DropForeignKey("branorix.Attachments", "FilesStore_ID", "branorix.FilesStore");
            DropForeignKey("branorix.TicketAfiliate", "TicketID", "branorix.Tickets");
            DropForeignKey("branorix.Attachments", "TicketID", "branorix.Tickets");
            // The two indexes named in Up are dropped by name. The other seven were created
            // unnamed, so they are found by column list, which Entity Framework turns into the
            // default name: "IX_" followed by the columns joined with "_". For example, new[] {
            // "TicketId" } resolves to IX_TicketId.
            DropIndex("branorix.AutomationActions", "IX_TicketColumns");
            DropIndex("branorix.TicketVisibilityConditions", "IX_Description");
            DropIndex("branorix.TicketCustomFields", new[] { "TicketId" });
            DropIndex("branorix.Notifications", new[] { "TicketID" });
            DropIndex("branorix.AbsenceLines", new[] { "AbsenceId" });
            DropIndex("branorix.Comments", new[] { "TicketID" });
            DropIndex("branorix.TicketAfiliate", new[] { "TicketID" });
            DropIndex("branorix.Attachments", new[] { "FilesStore_ID" });
            DropIndex("branorix.Attachments", new[] { "TicketID" });
            // Tables are dropped in exactly the reverse of the order Up creates them, from
            // AutomationRuleSteps down to Attachments.
            DropTable("branorix.AutomationRuleSteps");
            DropTable("branorix.AutomationRules");
            DropTable("branorix.AutomationActions");
            // Each annotated table is dropped with removedAnnotations carrying the same name and
            // value it was created with, spelled the same way, including letter case.
            DropTable("branorix.Chats",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Chat_OnlyAllowedTicketChats", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.PollingItems",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_PollingItem_Exists", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.Settings",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Setting_None", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.DevicesANDDepartments",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_DevicesANDDepartments_None", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.KnowledgeBase",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_KnowledgeBase_NoSoftDeletes", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.FilesStore",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_File_Exists", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.Announcements");
            // AbsenceLines goes before Absence, which keeps dependent tables ahead of their
            // principal even though the foreign key between them is already gone.
            DropTable("branorix.AbsenceLines");
            DropTable("branorix.Absence",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Absence_None", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.DeletedPriority");
            DropTable("branorix.Priority",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Priority_SoftDelete", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            // DeletedCategories has no constraint tied to Categories, so its place next to
            // Categories comes only from the reversed creation order.
            DropTable("branorix.DeletedCategories");
            DropTable("branorix.Categories",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Category_SoftDelete", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.TicketVisibilityConditions",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_TicketVisibilityCondition_ByType", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.TicketHistory");
            DropTable("branorix.TicketCustomFields");
            DropTable("branorix.Notifications");
            DropTable("branorix.Workers");
            DropTable("branorix.Manager");
            DropTable("branorix.Users");
            DropTable("branorix.CommentPropertyChanges");
            DropTable("branorix.Comments",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Comment_NotDeleted", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            DropTable("branorix.TicketAfiliate");
            // All three Tickets annotations are listed, in the same order as in Up.
            DropTable("branorix.Tickets",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Ticket_ClosedOrDeletedStatus", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                    { "DynamicFilter_Ticket_NotClosed", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                    { "DynamicFilter_Ticket_NotDeleted", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
            // Attachments is dropped last even though it depends on both Tickets and FilesStore.
            // That works only because its two foreign keys were removed at the start of Down.
            DropTable("branorix.Attachments",
                removedAnnotations: new Dictionary<string, object>
                {
                    { "DynamicFilter_Ticket_exists", "EntityFramework.DynamicFilters.DynamicFilterDefinition" },
                });
        }
    }
}
