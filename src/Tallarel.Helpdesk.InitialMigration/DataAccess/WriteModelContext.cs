/*
 * Writes helpdesk data into a PostgreSQL schema by running hand-written SQL through Dapper on one
 * shared connection and transaction, so every insert, update and sequence restart joins the same
 * unit of work. Callers can check with IsDatabaseEmpty before writing, then add rows table by
 * table, then run FixArticleSequence and FixTicketSequence once the articles and tickets carrying
 * explicit DisplayId values are in. Every statement puts the schema name in front of its quoted
 * table names and binds @-parameters to same-named properties of the object passed in.
 * InsertTicketEvent picks one of ten private inserts by runtime type. All ten write into the
 * single TicketEvents table, told apart by a Discriminator literal.
 */
using System;
using Dapper;
using Npgsql;
using System.Linq;
using Tallarel.Helpdesk.InitialMigration.WriteModel;

namespace Tallarel.Helpdesk.InitialMigration.DataAccess
{
    public class WriteModelContext : IWriteModelContext
    {
        /// <summary>
        /// The class only stores the connection and transaction it is given and never opens,
        /// commits, rolls back or disposes them; the caller owns their lifetime and must keep the
        /// connection open while methods are called.
        /// </summary>
        private NpgsqlConnection _connection;
        /// <summary>
        /// Prefixed to every table and sequence name through string.Format, so all statements
        /// address the same schema.
        /// </summary>
        private string _schema;
        /// <summary>
        /// Passed to every Dapper call so all writes commit or roll back together with the rest of
        /// the caller's work.
        /// </summary>
        private NpgsqlTransaction _transaction;

        public WriteModelContext(NpgsqlConnection connection, NpgsqlTransaction transaction, string schema)
        {
            _connection = connection;
            _transaction = transaction;
            _schema = schema;
        }

        /// <summary>
        /// Returns true only when the seven listed tables hold no rows in total; rows in other
        /// tables such as Articles, Files or TicketEvents do not make it return false.
        /// </summary>
        public bool IsDatabaseEmpty()
        {
            // One round trip: each scalar subquery counts one table and the counts are added, so a
            // single row in any of the seven tables gives a sum above zero.
            var sql = string.Format(@"SELECT (SELECT COUNT(*) FROM {0}.""BusEvents"") + (SELECT COUNT(*) FROM {0}.""Priorities"")
                + (SELECT COUNT(*) FROM {0}.""Categories"") + (SELECT COUNT(*) FROM {0}.""Users"") + (SELECT COUNT(*) FROM {0}.""Tickets"")
                + (SELECT COUNT(*) FROM {0}.""PrivateMessages"") + (SELECT COUNT(*) FROM {0}.""FavoriteContacts"")
                ", _schema);
            var value = _connection.ExecuteScalar<int>(sql, null, _transaction);
            return value == 0;
        }

        public void InsertCategory(Category category)
        {
            var sql = string.Format(@"INSERT INTO {0}.""Categories""(""Id"", ""Name"", ""Default"")
                    VALUES
                    (@Id, @Name, @Default)", _schema);
            _connection.Execute(sql, category, _transaction);
        }

        public void InsertPriority(Priority priority)
        {
            // "Order" is quoted in the column list because ORDER is a reserved word in SQL.
            var sql = string.Format(@"INSERT INTO {0}.""Priorities""(""Id"", ""Name"", ""Default"", ""Order"")
                    VALUES
                    (@Id, @Name, @Default, @Order)", _schema);
            _connection.Execute(sql, priority, _transaction);
        }

        public void InsertUser(User user)
        {
            // "Activated" and "Deleted" are stored as given, so a deleted or inactive user is
            // still copied over with those flags.
            var sql = string.Format(@"INSERT INTO {0}.""Users""(""Id"", ""UserName"", ""Email"", ""FullName"", ""UserRole"", ""Enabled"",
                    ""Activated"", ""Deleted"")
                    VALUES
                    (@Id, @UserName, @Email, @FullName, @UserRole, @Enabled, @Activated, @Deleted)", _schema);
            _connection.Execute(sql, user, _transaction);
        }

        /// <summary>
        /// Restarts the article DisplayId sequence just past the highest DisplayId already stored.
        /// Call it after articles are inserted with explicit DisplayId values, or the sequence
        /// could later hand out numbers those rows already use.
        /// </summary>
        public void FixArticleSequence()
        {
            // COALESCE covers the empty table, where MAX is NULL: no articles gives 1; a highest
            // DisplayId of 41 gives 42.
            var sqlNextValue = string.Format(@"SELECT COALESCE(MAX(""DisplayId"") + 1, 1) FROM {0}.""Articles"";", _schema);

            // The aggregate query always yields exactly one row, so Single does not throw here.
            var nextDisplayId = _connection.Query<int>(sqlNextValue, null, _transaction).Single();

            // The value is an int read from the database and formatted into the statement, because
            // RESTART WITH is not passed as a parameter here; the next nextval call then returns
            // exactly this number.
            var sql = string.Format(@"ALTER SEQUENCE {0}.""Articles_DisplayId_seq"" RESTART WITH {1};", _schema, nextDisplayId);
            _connection.Execute(sql, null, _transaction);
        }

        /// <summary>
        /// Same steps as FixArticleSequence, applied to Tickets and its DisplayId sequence; run it
        /// after the tickets with explicit DisplayId values are inserted.
        /// </summary>
        public void FixTicketSequence()
        {
            // Empty Tickets gives 1; a highest DisplayId of 1500 gives 1501.
            var sqlNextValue = string.Format(@"SELECT COALESCE(MAX(""DisplayId"") + 1, 1) FROM {0}.""Tickets"";", _schema);

            var nextDisplayId = _connection.Query<int>(sqlNextValue, null, _transaction).Single();

            var sql = string.Format(@"ALTER SEQUENCE {0}.""Tickets_DisplayId_seq"" RESTART WITH {1};", _schema, nextDisplayId);
            _connection.Execute(sql, null, _transaction);
        }

        public void InsertArticle(Article article)
        {
            // Property names on Article are CategoryId, LastUpdateUserId and CoverId, while the
            // columns carry underscores, so the parameter names, not the column names, must match
            // the object's properties.
            var sql = string.Format(@"INSERT INTO {0}.""Articles""(""Id"", ""DisplayId"", ""Title"", ""Content"", ""Status"", ""Category_Id"",
                    ""LastUpdateUser_Id"", ""CreationDate"", ""LastUpdateDate"", ""ViewCount"", ""Cover_Id"")
                    VALUES
                    (@Id, @DisplayId, @Title, @Content, @Status, @CategoryId, @LastUpdateUserId, @CreationDate, @LastUpdateDate,
                    @ViewCount, @CoverId)", _schema);
            _connection.Execute(sql, article, _transaction);
        }

        public void InsertTicket(Ticket ticket)
        {
            // DisplayId is inserted explicitly rather than drawn from the sequence, which is why
            // FixTicketSequence has to run afterwards.
            var sql = string.Format(@"INSERT INTO {0}.""Tickets""(""Id"", ""DisplayId"", ""Status"", ""Category_Id"", ""Priority_Id"", ""CreationDate"", ""StartDate"",
                    ""LastUpdateDate"", ""LastUpdateDateForEndUser"", ""FinishDate"", ""Subject"",
                    ""Description"", ""Requester_Id"", ""CreatorUser_Id"", ""Assignee_Id"",
                    ""LastReadByRequester"", ""LastReadByAssignee"", ""RelatedDeviceId"",
                    ""WorkingTime"")
                    VALUES
                    (@Id, @DisplayId, @Status, @CategoryId, @PriorityId, @CreationDate, @StartDate, @LastUpdateDate, @LastUpdateDateForEndUser,
                    @FinishDate, @Subject, @Description, @RequesterId, @CreatorUserId, @AssigneeId, @LastReadByRequester,
                    @LastReadByAssignee, @RelatedDeviceId, @WorkingTime)", _schema);
            _connection.Execute(sql, ticket, _transaction);
        }

        /// <summary>
        /// Lets Cover_Id be set after the article row exists, so a cover file pointing at the
        /// article through Article_Id can be inserted in between. An Id that matches no row updates
        /// nothing and raises no error.
        /// </summary>
        public void UpdateArticleCover(Article article)
        {
            var sql = string.Format(@"UPDATE {0}.""Articles"" SET ""Cover_Id"" = @CoverId
                    WHERE ""Id"" = @Id", _schema);
            _connection.Execute(sql, article, _transaction);
        }

        /// <summary>
        /// Writes the generic file variant: Discriminator is fixed to 'File' and Ticket_Id is
        /// always NULL. A file can point at an article, a comment event or both, depending on which
        /// properties are set.
        /// </summary>
        public void InsertFile(File file)
        {
            var sql = string.Format(@"INSERT INTO {0}.""Files""(""Id"", ""Name"", ""Content_Data"", ""ContentType"", ""ContentLength"",
                    ""Discriminator"", ""Article_Id"", ""TicketCommentAddedEvent_Id"", ""Ticket_Id"")
                    VALUES
                    (@Id, @Name, @ContentData, @ContentType, @ContentLength, 'File', @ArticleId, @TicketCommentAddedEventId, NULL)", _schema);
            _connection.Execute(sql, file, _transaction);
        }

        /// <summary>
        /// Identical to InsertFile apart from the Discriminator literal 'ImageFile', which marks
        /// the row as the image variant in the shared Files table.
        /// </summary>
        public void InsertImageFile(File file)
        {
            var sql = string.Format(@"INSERT INTO {0}.""Files""(""Id"", ""Name"", ""Content_Data"", ""ContentType"", ""ContentLength"",
                    ""Discriminator"", ""Article_Id"", ""TicketCommentAddedEvent_Id"", ""Ticket_Id"")
                    VALUES
                    (@Id, @Name, @ContentData, @ContentType, @ContentLength, 'ImageFile', @ArticleId, @TicketCommentAddedEventId, NULL)", _schema);
            _connection.Execute(sql, file, _transaction);
        }

        public void InsertThumbnail(Thumbnail thumbnail)
        {
            // The row is keyed by FileId and points back at its source through OriginalFile_Id;
            // both values come from the thumbnail object.
            var sql = string.Format(@"INSERT INTO {0}.""Thumbnails""(""FileId"", ""Width"", ""Height"", ""Data"", ""OriginalFile_Id"")
                    VALUES
                    (@FileId, @Width, @Height, @Data, @OriginalFileId)", _schema);
            _connection.Execute(sql, thumbnail, _transaction);
        }

        /// <summary>
        /// Chooses the insert by runtime type. The first matching is-check wins, so a type derived
        /// from a listed type is written as whichever listed type is tested first. A null event or
        /// an unlisted type matches no check and reaches the ArgumentException.
        /// </summary>
        public void InsertTicketEvent(TicketEvent ticketEvent)
        {
            if (ticketEvent is TicketAssigneeChangedEvent)
            {
                InsertTicketAssigneeChangedEvent((TicketAssigneeChangedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketCategoryChangedEvent)
            {
                InsertTicketCategoryChangedEvent((TicketCategoryChangedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketCreatedEvent)
            {
                InsertTicketCreatedEvent((TicketCreatedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketCommentAddedEvent)
            {
                InsertTicketCommentAddedEvent((TicketCommentAddedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketMigratedEvent)
            {
                InsertTicketMigratedEvent((TicketMigratedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketPriorityChangedEvent)
            {
                InsertTicketPriorityChangedEvent((TicketPriorityChangedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketRelatedDeviceChangedEvent)
            {
                InsertTicketRelatedDeviceChangedEvent((TicketRelatedDeviceChangedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketStatusChangedEvent)
            {
                InsertTicketStatusChangedEvent((TicketStatusChangedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketSubjectChangedEvent)
            {
                InsertTicketSubjectChangedEvent((TicketSubjectChangedEvent)ticketEvent);
                return;
            }
            if (ticketEvent is TicketWorkingTimeChangedEvent)
            {
                InsertTicketWorkingTimeChangedEvent((TicketWorkingTimeChangedEvent)ticketEvent);
                return;
            }
            // Throwing stops the caller from going on as if the event had been stored; the message
            // does not name the type that failed.
            throw new ArgumentException($"Unable to insert the ticket event to the database");
        }

        /// <summary>
        /// Like every event insert below, it writes the common columns, fixes _originType to 0,
        /// leaves _automationRunId and _ticketAssignmentId NULL, and sets a Discriminator literal
        /// naming the subtype. Columns used only by other subtypes are left out and take their
        /// column defaults.
        /// </summary>
        private void InsertTicketAssigneeChangedEvent(TicketAssigneeChangedEvent ticketEvent)
        {
            // The subtype-specific columns carry the subtype name as a prefix, so assignee ids and
            // full names go into TicketAssigneeChangedEvent_* columns; both the old and new values
            // are stored.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketAssigneeChangedEvent_NewAssigneeId"", ""TicketAssigneeChangedEvent_OldAssigneeId"",
                    ""TicketAssigneeChangedEvent_NewAssigneeFullName"", ""TicketAssigneeChangedEvent_OldAssigneeFullName"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketAssigneeChangedEvent', @TicketId,
                    @NewAssigneeId, @OldAssigneeId,
                    @NewAssigneeFullName, @OldAssigneeFullName)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketCategoryChangedEvent(TicketCategoryChangedEvent ticketEvent)
        {
            // Stores both ids and names of the old and new category, so the event keeps the names
            // even if the category is later renamed.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketCategoryChangedEvent_NewCategoryId"", ""TicketCategoryChangedEvent_OldCategoryId"",
                    ""TicketCategoryChangedEvent_NewCategoryName"", ""TicketCategoryChangedEvent_OldCategoryName"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketCategoryChangedEvent', @TicketId,
                    @NewCategoryId, @OldCategoryId,
                    @NewCategoryName, @OldCategoryName)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketCommentAddedEvent(TicketCommentAddedEvent ticketEvent)
        {
            // Comment events add only Content and IsInternal; attachments link back to this row
            // through TicketCommentAddedEvent_Id in Files.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketCommentAddedEvent_Content"", ""TicketCommentAddedEvent_IsInternal"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketCommentAddedEvent', @TicketId,
                    @Content, @IsInternal)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketCreatedEvent(TicketCreatedEvent ticketEvent)
        {
            // Only the subject is kept as event-specific data for a created ticket.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketCreatedEvent_Subject"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketCreatedEvent', @TicketId,
                    @Subject)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketMigratedEvent(TicketMigratedEvent ticketEvent)
        {
            // No subtype-specific columns: besides the common fields, the row only records that
            // the ticket was migrated, with Discriminator 'TicketMigratedEvent'.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketMigratedEvent', @TicketId)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketPriorityChangedEvent(TicketPriorityChangedEvent ticketEvent)
        {
            // Old and new priority ids and names go into TicketPriorityChangedEvent_* columns,
            // following the same layout as the category event.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketPriorityChangedEvent_NewPriorityId"", ""TicketPriorityChangedEvent_OldPriorityId"",
                    ""TicketPriorityChangedEvent_NewPriorityName"", ""TicketPriorityChangedEvent_OldPriorityName"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketPriorityChangedEvent', @TicketId,
                    @NewPriorityId, @OldPriorityId,
                    @NewPriorityName, @OldPriorityName)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketRelatedDeviceChangedEvent(TicketRelatedDeviceChangedEvent ticketEvent)
        {
            // Device ids and names are taken from NewRelatedDeviceId, OldRelatedDeviceId,
            // NewRelatedDeviceName and OldRelatedDeviceName on the event.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceId"", ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceId"",
                    ""TicketRelatedDeviceChangedEvent_NewRelatedDeviceName"", ""TicketRelatedDeviceChangedEvent_OldRelatedDeviceName"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketRelatedDeviceChangedEvent', @TicketId,
                    @NewRelatedDeviceId, @OldRelatedDeviceId,
                    @NewRelatedDeviceName, @OldRelatedDeviceName)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketStatusChangedEvent(TicketStatusChangedEvent ticketEvent)
        {
            // NewStatus and OldStatus are bound as the event's property values; Dapper sends an
            // enum as its underlying numeric value.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketStatusChangedEvent_NewStatus"", ""TicketStatusChangedEvent_OldStatus"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketStatusChangedEvent', @TicketId,
                    @NewStatus, @OldStatus)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketSubjectChangedEvent(TicketSubjectChangedEvent ticketEvent)
        {
            // Keeps both the previous and the new subject text.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketSubjectChangedEvent_NewSubject"", ""TicketSubjectChangedEvent_OldSubject"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketSubjectChangedEvent', @TicketId,
                    @NewSubject, @OldSubject)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        private void InsertTicketWorkingTimeChangedEvent(TicketWorkingTimeChangedEvent ticketEvent)
        {
            // Old and new working time come from the event's properties of the same name.
            var sql = string.Format(@"INSERT INTO {0}.""TicketEvents""(""Id"", ""CreationDate"", ""Type"", ""UserId"", ""AffectsLastUpdateDateForEndUser"",
                    ""_originType"", ""_automationRunId"", ""_ticketAssignmentId"", ""Discriminator"", ""Ticket_Id"",
                    ""TicketWorkingTimeChangedEvent_NewWorkingTime"", ""TicketWorkingTimeChangedEvent_OldWorkingTime"")
                    VALUES
                    (@Id, @CreationDate, @Type, @UserId, @AffectsLastUpdateDateForEndUser,
                    0, NULL, NULL, 'TicketWorkingTimeChangedEvent', @TicketId,
                    @NewWorkingTime, @OldWorkingTime)", _schema);
            _connection.Execute(sql, ticketEvent, _transaction);
        }

        public void InsertDepartment(Department department)
        {
            // Only Id and Name are written; ticket assignments refer to departments through
            // TicketAssignmentDepartments.
            var sql = string.Format(@"INSERT INTO {0}.""Departments""(""Id"", ""Name"")
                    VALUES
                    (@Id, @Name)", _schema);
            _connection.Execute(sql, department, _transaction);
        }

        public void InsertTicketAssignment(TicketAssignment ticketAssignment)
        {
            // AssignmentCategoryCondition and AssignmentDepartmentCondition are stored on the
            // assignment itself; the matching category and department links are written separately
            // through the two link inserts below.
            var sql = string.Format(@"INSERT INTO {0}.""TicketAssignments""(""Id"", ""CreationDate"", ""User_Id"", ""IsActive"", ""AssignmentCategoryCondition"", ""AssignmentDepartmentCondition"")
                    VALUES
                    (@Id, @CreationDate, @UserId, @IsActive, @AssignmentCategoryCondition, @AssignmentDepartmentCondition)", _schema);
            _connection.Execute(sql, ticketAssignment, _transaction);
        }


        /// <summary>
        /// The parameter names keep underscores, so the object passed in must expose properties
        /// named TicketAssignment_Id and Category_Id for Dapper to bind them.
        /// </summary>
        public void InsertTicketAssignmentCategory(TicketAssignmentCategory ticketAssignmentCategory)
        {
            var sql = string.Format(@"INSERT INTO {0}.""TicketAssignmentCategories""(""TicketAssignment_Id"", ""Category_Id"")
                    VALUES
                    (@TicketAssignment_Id, @Category_Id)", _schema);
            _connection.Execute(sql, ticketAssignmentCategory, _transaction);
        }

        public void InsertTicketAssignmentDepartment(TicketAssignmentDepartment ticketAssignmentDepartment)
        {
            // Same link layout as the category link, with Department_Id in place of Category_Id.
            var sql = string.Format(@"INSERT INTO {0}.""TicketAssignmentDepartments""(""TicketAssignment_Id"", ""Department_Id"")
                    VALUES
                    (@TicketAssignment_Id, @Department_Id)", _schema);
            _connection.Execute(sql, ticketAssignmentDepartment, _transaction);
        }

        /// <summary>
        /// Writes the automation row first, then one row per condition and per action, each
        /// pointing back at it through Automation_Id. Empty Conditions or Actions write no child
        /// rows; a null collection throws in its foreach.
        /// </summary>
        public void InsertAutomation(Automation automation)
        {
            var automationSql = string.Format(@"
                INSERT INTO {0}.""Automations""(""Id"",""Subject"",""Description"",""IsActive"",""CreationDate"",""Quantifier"",""AutomationTrigger"")
                    VALUES (@Id, @Subject, @Description, @IsActive, @CreationDate, @Quantifier, @AutomationTrigger);
                ", _schema);
            _connection.Execute(automationSql, automation, _transaction);

            foreach (var condition in automation.Conditions)
            {
                // The SQL text is rebuilt for each condition because the columns that receive the
                // operator and argument are named by the condition's OperatorColumn and
                // ArgumentColumn, so conditions of different kinds fill different columns of the
                // shared Conditions table.
                var conditionSql = String.Format(@"INSERT INTO {0}.""Conditions""(""Id"", ""{1}"", ""{2}"", ""Automation_Id"", ""type"")
                        VALUES (@Id, @Operator, @Argument, @Automation_Id, @Type)
                    ", _schema, condition.OperatorColumn, condition.ArgumentColumn);
                _connection.Execute(conditionSql, condition, _transaction);
            }

            foreach (var action in automation.Actions)
            {
                // Actions have one variable column, chosen by ArgumentColumn, that receives
                // @Argument; the type column tells the action kinds apart.
                var actionSql = String.Format(@"INSERT INTO {0}.""Actions""(""Id"", ""{1}"", ""Automation_Id"", ""type"")
                    VALUES (@Id, @Argument, @Automation_Id, @Type)
                    ", _schema, action.ArgumentColumn);
                _connection.Execute(actionSql, action, _transaction);
            }

        }

        public void InsertChatFavoriteContact(ChatFavoriteContact favoriteUser)
        {
            // Each row links a user (User_Id) to a contact they marked as favourite
            // (FavoriteUser_Id); the pair is stored as given, without a check for duplicates.
            var sql = String.Format(@"
                INSERT INTO {0}.""FavoriteContacts""(""Id"", ""FavoriteUser_Id"", ""User_Id"")
                VALUES (@Id, @FavoriteUserId, @UserId)
            ", _schema);
            _connection.Execute(sql, favoriteUser, _transaction);
        }

        public void InsertChatPrivateMessage(ChatPrivateMessage message)
        {
            // Sender and receiver are separate user references; IsRead is copied as given.
            var sql = String.Format(@"
                INSERT INTO {0}.""PrivateMessages""(""Id"", ""Content"", ""CreationDate"", ""IsRead"", ""Receiver_Id"", ""Sender_Id"")
                VALUES (@Id, @Content, @CreationDate, @IsRead, @ReceiverId, @SenderId)", _schema);
            _connection.Execute(sql, message, _transaction);
        }

        /// <summary>
        /// Every stamp is written as 'OutgoingEmailStamp' whatever the object holds, and the
        /// property names differ from the columns: CreationTime fills CreationDate, TicketEvent
        /// fills TicketEvent_Id and Addressee fills To_Id.
        /// </summary>
        public void InsertMessageStamp(EmailStamp emailStamp)
        {
            var sql = String.Format(@"
                INSERT INTO {0}.""EmailStamps""(""Id"", ""MessageId"", ""CreationDate"", ""Discriminator"", ""TicketEvent_Id"", ""To_Id"")
                VALUES (@Id, @MessageId, @CreationTime, 'OutgoingEmailStamp', @TicketEvent, @Addressee)
            ", _schema);
            _connection.Execute(sql, emailStamp, _transaction);
        }
    }
}
