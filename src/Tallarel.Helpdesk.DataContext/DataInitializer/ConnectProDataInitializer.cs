/*
 * Seeds a default category and five priorities when the ConnectPro migration is among those
 * applied. The list overload checks for that migration id and hands off to the parameterless
 * Initialize. That method adds only the data that is missing and then saves once. Display names
 * come from the translation service, fetched synchronously.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Core.Domain.Interface.Utils;

namespace Tallarel.Helpdesk.DataContext.DataInitializer
{
	public class ConnectProDataInitializer : IDataInitializer
	{
		private readonly RdbmsDataContext _dataContext;

		private readonly ILogger _logger;
		
		private readonly ITranslationService _translationService;

		public ConnectProDataInitializer(RdbmsDataContext dataContext, ILoggerFactory loggerFactory, ITranslationServiceProvider translationServiceProvider)
		{
			_dataContext = dataContext;
			_logger = loggerFactory.Get();
			_translationService = translationServiceProvider.GetTranslationService();
		}

		public void Initialize(IList<string> migrations)
		{
			// Exact string match on the migration id; for any other list of migrations nothing is
			// seeded.
			if (migrations.Contains("202404171206054_ConnectPro"))
			{
				Initialize();
			}
		}

		public void Initialize()
		{
			// A default category is added only when none exists, so running this again adds
			// nothing.
			if (_dataContext.Categories.Any(category => category.Default) == false)
			{
				_logger.Info("Adding default category");
				
				_dataContext.Categories.Add(new Category(GetTranslation("DefaultCategory"), isDefault: true));
			}

			// Only non-deleted priorities count: if every priority is soft-deleted, five new ones
			// are added beside the deleted rows.
			if (_dataContext.Priorities.Any(priority => !priority.Deleted) == false)
			{
				_logger.Info("Adding priorities");
				
				_dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = GetTranslation("Priority_1"), Order = 1, Default = false });
				_dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = GetTranslation("Priority_2"), Order = 2, Default = false });
				// The third of the five priorities is the one marked default.
				_dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = GetTranslation("Priority_3"), Order = 3, Default = true });
				_dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = GetTranslation("Priority_4"), Order = 4, Default = false });
				_dataContext.Priorities.Add(new Priority(System.Guid.NewGuid()) { Name = GetTranslation("Priority_5"), Order = 5, Default = false });
			}

			// One SaveChanges commits both inserts together; it runs even when nothing was added.
			_dataContext.SaveChanges();
		}
		
		private string GetTranslation(string key)
		{
			// Blocks on the task result. For example, key "Priority_1" is looked up as
			// "InitialMigration.Priority_1".
			return _translationService.GetTranslation($"InitialMigration.{key}").Result;
		}
	}
}
