/*
 * Copies helpdesk data from a read PostgreSQL database into a write model, inside one transaction
 * on the output connection. PerformMigration opens the input connection and then the output
 * connection from WriteModelFacade, checks that the target is empty, and runs the migration
 * services in a fixed order. Categories, priorities and users come first; articles and tickets
 * then use their mappings, followed by ticket events, attachments keyed by the event service's
 * attachment mappings, assignment rules, default automations and chat data. Any exception rolls
 * the transaction back and is rethrown, so nothing is committed unless every step succeeds.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.Helpdesk.InitialMigration.ModelMappings;
using Tallarel.Helpdesk.InitialMigration.ReadModel;
using Tallarel.Helpdesk.InitialMigration.Services;
using Tallarel.Helpdesk.InitialMigration.Services.AttachmentMigration;
using Tallarel.Helpdesk.InitialMigration.Services.TicketAssignmentMigration;
using Tallarel.Helpdesk.InitialMigration.Services.TicketEventMigration;
using Dapper;
using Npgsql;
using NLog;

namespace Tallarel.Helpdesk.InitialMigration
{
	public class InitialMigrationService
	{
		// The password created during the nVision instalation
		const string _dbPassword = "<DB_PASSWORD>";

		readonly LanguageName _languageName;
		readonly string _inputConnectionString;
		readonly string _outputConnectionString;
		readonly string _outputSchemaName;
		readonly TranslationService _translationService;
		readonly WriteModelMode _writeModelMode;

		readonly Logger _logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Both connection strings come from one builder that only changes Database between them,
		/// so input and output share host, port, user, password, timeout and application name.
		/// </summary>
		internal InitialMigrationService(CommandLineConfig options)
		{
			// The host is the loopback address, so both databases must be reachable on this
			// machine at the configured port.
			var npgsqlConnectionStringBuilder = new NpgsqlConnectionStringBuilder
			                                    {
				                                    Host = "127.0.0.1",
				                                    Port = options.Port,
				                                    Username = "nVision",
				                                    Password = _dbPassword,
				                                    // Command timeout disabled for possibly long migration operations
				                                    CommandTimeout = 0,
				                                    ApplicationName = GetAppName()
			                                    };

			_languageName = options.LanguageEnum;
			npgsqlConnectionStringBuilder.Database = options.ReadDatabase;
			_inputConnectionString = npgsqlConnectionStringBuilder.ConnectionString;

			npgsqlConnectionStringBuilder.Database = options.WriteDatabase;
			_outputConnectionString = npgsqlConnectionStringBuilder.ConnectionString;

			_outputSchemaName = options.WriteSchema;
			_translationService = new TranslationService(_languageName);
			_writeModelMode = options.WriteModelMode;
		}

		public void PerformMigration()
		{
			var writeModelFacade = new WriteModelFacade(_outputConnectionString, _writeModelMode);
			_logger.Info("The target write model is: \"{0}\".", _writeModelMode.ToString());

			using (var inputConnection = new NpgsqlConnection(_inputConnectionString))
			{
				_logger.Info("Connecting to the input database.");
				inputConnection.Open();

				// The output connection is opened only after the input one, and the two are
				// disposed in reverse order when the method leaves.
				using (var outputConnection = writeModelFacade.Connection)
				{
					_logger.Info("Connecting to the output database.");
					outputConnection.Open();

					// A single transaction covers every write below, so the whole migration
					// commits or rolls back as one unit.
					using (var transaction = outputConnection.BeginTransaction())
					{
						try
						{
							var readModelContext = new ReadModelContext(inputConnection);
							var writeModelContext = writeModelFacade.GetWriteModelContext(outputConnection,
								transaction, _outputSchemaName);

							// The migration refuses a target that already holds data; the throw
							// lands in the catch below, which rolls back.
							if (!writeModelContext.IsDatabaseEmpty())
							{
								// The connection string in the message contains the password, so
								// every occurrence of it is replaced with nothing before the
								// exception leaves.
								throw new Exception(("The database located at \"" + _outputConnectionString + "\""
								                     + " is not empty."
								                     + " The initial migration requires an empty database."
									).Replace(_dbPassword, ""));
							}

							var oldDate = DateTime.UtcNow;
							_logger.Info(string.Format("Migration started with language {0}.", _languageName));

							// Import categories
							var categoryMigrationService = new CategoryMigrationService(writeModelContext, _translationService);
							// Category, priority and user mappings are produced first because
							// articles, tickets, events, assignment rules and chat all receive
							// them.
							var categoryMappings =
								categoryMigrationService.ImportCategories(readModelContext.GetHdDictionaryList().AsReadOnly());

							// Import priorities
							var priorityMigrationService = new PriorityMigrationService(writeModelContext, _translationService);
							// GetHdDictionaryList is read a second time here, so the same source
							// feeds both the category import and the priority import.
							var priorityMappings =
								priorityMigrationService.ImportPriorities(readModelContext.GetHdDictionaryList().AsReadOnly());

							// Import users
							var userMigrationService = new UserMigrationService(writeModelContext, _translationService);
							var userMappings = userMigrationService.ImportUsers(readModelContext.GetFaUserList().AsReadOnly());

							// Import knowledge base articles
							var articleMigrationService = new ArticleMigrationService(writeModelContext, _translationService);
							articleMigrationService.ImportArticles(
								readModelContext.GetHdArticleList().AsReadOnly(),
								categoryMappings,
								userMappings);

							// Migrating the tickets, creating full tickets from tickets with records in ticket events table and without them -> ticket events are generated from ha_activitylog records
							_logger.Info("Importing tickets.");
							var ticketMigrationService = new TicketMigrationService(writeModelContext, _translationService);
							// Filled one ticket at a time; the event import later walks
							// MappedTickets and also receives the whole mapping.
							var ticketMappings = new TicketMappings();
							foreach (var hdTicket in readModelContext.GetHdTicketEnumerable())
							{
								try
								{
									_logger.Trace("Importing ticket [{0}] \"{1}\".", hdTicket.HdTicketId, hdTicket.Topic);
									var ticket = ticketMigrationService.ImportTicket(
										hdTicket,
										categoryMappings,
										priorityMappings,
										userMappings);

									ticketMappings.AddMapping(hdTicket, ticket);
								}
								catch (Exception ex)
								{
									_logger.Error(ex, "Error while importing tickets:");
									// Each failing item is logged with its stage and rethrown, so
									// the outer catch still rolls the transaction back.
									throw;
								}
							}

							// Called once, after every ticket is inserted and before any ticket
							// event is written.
							writeModelContext.FixTicketSequence();

							_logger.Trace("Imported all tickets.");

							_logger.Info("Importing ticket events.");

							var ticketEventMigrationService = new TicketEventMigrationService(writeModelContext, _translationService);

							foreach (var mappedTicket in ticketMappings.MappedTickets)
							{
								// Activity logs are read per mapped ticket, so the input database
								// is queried once for each migrated ticket.
								var activityLogs = readModelContext.GetHdTicketActivityLogList(mappedTicket).AsReadOnly();
								ticketEventMigrationService.ImportTicketEvents(mappedTicket, activityLogs, ticketMappings, userMappings,
									categoryMappings,
									priorityMappings);
							}

							_logger.Trace("Imported all ticket events.");

							// Migrating file records and physical files
							_logger.Info("Importing attachments.");
							var attachmentMigrationService = new AttachmentMigrationService(writeModelContext);
							foreach (var hdAttachment in readModelContext.GetHdAttachmentEnumerable())
							{
								try
								{
									_logger.Trace(string.Format("Importing attachment [{0}] \"{1}\" size: {2}.", hdAttachment.HdAttachmentId,
										hdAttachment.HdAttachmentName,
										hdAttachment.Size));
									// Attachments depend on the AttachmentMappings filled by the
									// event import, so this loop must stay after the ticket event
									// loop.
									attachmentMigrationService.ImportFile(hdAttachment, ticketEventMigrationService.AttachmentMappings);
								}
								catch (Exception ex)
								{
									_logger.Error(ex, "Error while importing attachments:");
									throw;
								}
							}

							_logger.Trace("Imported all attachments.");

							// Migrating ticket assignment rules
							var ticketAssignmentMigrationService = new TicketAssignmentMigrationService(writeModelContext);
							// The user list is read again from the input database instead of
							// reusing the list given to the user import.
							ticketAssignmentMigrationService.ImportTicketAssignmentRules(
								readModelContext.GetFaUserList().AsReadOnly(),
								readModelContext.GetCompanyList().AsReadOnly(),
								readModelContext.GetHdCategoryUserList().AsReadOnly(),
								categoryMappings,
								userMappings);

							// Migration Automations - may be one default automation depending on the settings -> the default one is added in InsertDefaultAutomations method
							var automationMigrationService = new AutomationMigrationService(writeModelContext, _translationService);
							automationMigrationService.InsertDefaultAutomations();

							// Chat - chat rooms
							var chatRoomMigrationService = new ChatRoomMigrationService();
							// This service is built without the write context; its result is what
							// the chat message loop uses for each message.
							var chatRoomMappings = chatRoomMigrationService.ImportChatRooms(
								readModelContext.GetHdChatRoomList().AsReadOnly(),
								readModelContext.GetHdChatRoomMemberList().AsReadOnly(),
								userMappings);

							// Chat - chat messages
							_logger.Info("Importing chat messages.");
							var chatMessageMigrationService = new ChatMessageMigrationService(writeModelContext);
							foreach (var hdChatMsg in readModelContext.GetHdChatMessageEnumerable())
							{
								try
								{
									_logger.Trace("Importing chat message [{0}]", hdChatMsg.HdChatMsgId);
									chatMessageMigrationService.ImportChatMessage(hdChatMsg, chatRoomMappings, userMappings);
								}
								catch (Exception ex)
								{
									_logger.Error(ex, "Error while importing chat messages:");
									throw;
								}
							}

							_logger.Trace("Imported all chat messages.");

							// Chat - save favorite user to database (they are saved on client site before)
							var chatFriendMigrationService = new ChatFriendMigrationService(writeModelContext);
							chatFriendMigrationService.ImportChatFriends(readModelContext.GetHdFriendList().AsReadOnly(), userMappings);

							// Commit comes only after chat friends, the last step; an exception
							// anywhere above skips it.
							transaction.Commit();

							_logger.Info("Migration completed. The data was committed to the target write model: \"{0}\".",
								_writeModelMode.ToString());
							// The elapsed time is a TimeSpan from the UTC start stamp, e.g.
							// 00:12:30.5 for twelve and a half minutes.
							_logger.Info("Time taken: {0}.", DateTime.UtcNow - oldDate);
						}
						catch (Exception)
						{
							// Rollback runs on every failure, including those already logged by
							// the per-item loops, and the exception then passes to the caller.
							transaction.Rollback();
							throw;
						}
					}
				}
			}
		}

		static string GetAppName()
		{
			var entryAssemblyName = Assembly.GetEntryAssembly()?.GetName();
			return string.Format("{0} v{1} PID:{2}", entryAssemblyName?.Name, entryAssemblyName?.Version, Process.GetCurrentProcess().Id);
		}
	}
}
