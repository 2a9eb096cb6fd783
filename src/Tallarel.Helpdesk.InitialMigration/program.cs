/*
 * Runs the migrator. Main parses the arguments, points NLog at the chosen log file, runs
 * InitialMigrationService, and ends the process with 2 for bad arguments or help, 0 on success and
 * 1 on any exception. TranslationDataProvider picks a translation service for a language, and
 * MigrationHelpers turns plain text into an HTML paragraph.
 */
using System;
using System.Text.RegularExpressions;
using Tallarel.Core.App;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.App.Service.Utils.Translation;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Helpdesk.InitialMigration.Language;
using Tallarel.nVision.Web.DomainCore;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

namespace Tallarel.Helpdesk.InitialMigration
{
	internal class Program
	{
		/// <summary>
		/// The console layout shows only the time, while the file layout uses the full date and
		/// time; both append the exception text.
		/// </summary>
		static LoggingConfiguration GetNLogConfiguration(string filePath)
		{
			var config = new LoggingConfiguration();
			var consoleTarget = new ConsoleTarget
			                    {
				                    Layout = "${time} | ${level} | ${logger} | ${message} ${exception:format=tostring}${newline}"
			                    };
			config.AddTarget("console", consoleTarget);

			var fileTarget = new FileTarget
			                 {
				                 FileName = filePath,
				                 Layout = "${longdate} | ${level} | ${logger} | ${message} ${exception:format=tostring}${newline}"
			                 };

			config.AddTarget("file", fileTarget);

			//Default rule logs Info messages to console and Trace messages to file
			var consoleRule = new LoggingRule("*", LogLevel.Info, consoleTarget);
			config.LoggingRules.Add(consoleRule);

			var fileRule = new LoggingRule("*", LogLevel.Trace, fileTarget);
			config.LoggingRules.Add(fileRule);

			return config;
		}

		static void Main(string[] args)
		{
			var isLoggerInitialized = false;
			// Exits before logging is set up, so any parse output goes only to the console.
			if (!new CommandLineParser().TryGetConfig(args, out var config))
			{
				// Bad configuration
				Environment.Exit(2);
			}

			try
			{
				LogManager.Configuration = GetNLogConfiguration(config.LogFile);
				// This flag decides, in the catch below, between a fatal log entry and plain
				// console output.
				isLoggerInitialized = true;

				var migrationService = new InitialMigrationService(config);
				migrationService.PerformMigration();
				Environment.Exit(0);
			}
			catch (Exception ex)
			{
				if (isLoggerInitialized)
				{
					// The message can say nothing was written because PerformMigration rolls its
					// transaction back before rethrowing.
					LogManager.GetCurrentClassLogger().Fatal(ex, "Migration process aborted, nothing was written to the database. Fatal error:");
				}
				else
				{
					Console.WriteLine("Fatal error occurred before the logger was initialized.");
					Console.WriteLine(ex.ToString());
				}

				Environment.Exit(1);
			}
		}
	}

	/// <summary>
	/// Builds LanguageData for a language from the core translation services configured by the
	/// given config.
	/// </summary>
	class TranslationDataProvider
	{
		private readonly ICoreModuleConfig _translationConfig;

		public TranslationDataProvider(ICoreModuleConfig translationConfig)
		{
			this._translationConfig = translationConfig;
		}

		/// <summary>
		/// An unknown culture falls back to English (En), as does a culture that has no translations.
		/// </summary>
		public LanguageData GetLanguageData(LanguageName name)
		{
			// The language enum is turned into its member string and parsed as a Culture, so a
			// language matches a culture only when the two member strings are equal.
			if (!EnumExtensions.TryParseFromEnumMember<Culture>(EnumExtensions.ToEnumMemberString(name), out var culture))
				culture = Culture.En;

			var translationServiceProvider = new TranslationServiceProvider(_translationConfig);
			var translationService = translationServiceProvider.GetTranslationService(culture);

			if (!translationService.HasTranslations())
			{
				translationService = translationServiceProvider.GetTranslationService(Culture.En);
			}

			return new LanguageData(name, translationService);
		}
	}

	public static class MigrationHelpers
	{
		/// <summary>
		/// Encodes the text first so the inserted breaks stay as markup; each \r\n, lone \r or \n
		/// becomes &lt;br/&gt;, e.g. "a&lt;b\r\nc" gives
		/// "&lt;p&gt;a&amp;lt;b&lt;br/&gt;c&lt;/p&gt;".
		/// </summary>
		public static string ParseToHtml(string content)
		{
			return $"<p>{Regex.Replace(System.Net.WebUtility.HtmlEncode(content), @"\r\n?|\n", "<br/>")}</p>";
		}
	}
}
