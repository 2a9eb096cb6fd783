/*
 * Turns command-line arguments into a CommandLineConfig with FluentCommandLineParser. Each
 * option's callback writes into a local variable, and the locals are handed to the config after
 * parsing. The boolean result tells the caller whether to go on. Parse errors print the error text
 * followed by the help listing.
 */
using System;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Fclp;

namespace Tallarel.Helpdesk.InitialMigration
{
	internal class CommandLineParser
	{
		public bool TryGetConfig(string[] args, out CommandLineConfig config)
		{
			// Starting values that are used when no callback assigns a variable; language and
			// write model are required options, so a successful parse sets both of them.
			var languageEnum = LanguageName.EN;
			var writeModelMode = WriteModelMode.Database;
			var port = 0;
			string readDatabase = null;
			string writeDatabase = null;
			string schema = null;
			string logFile = null;

			var parser = new FluentCommandLineParser();

			parser.SetupHelp("?", "help").Callback(text => Console.WriteLine(text));

			parser.Setup<string>('l', "language")
			      .Callback(l =>
			                {
				                // A language string that matches no enum member quietly becomes EN
				                // instead of failing the parse.
				                if (!l.TryParseFromEnumMember(out languageEnum))
					                languageEnum = LanguageName.EN;
			                })
			      .Required()
			      .WithDescription(
				      "*REQUIRED* Target HelpDesk language (string)[\"pl-PL\", \"en-US\", \"bg-BG\", \"lt-LT\", \"pt-BR\"]");

			parser.Setup<WriteModelMode>('m', "write-model")
			      .Callback(w => writeModelMode = w)
			      .Required()
			      .WithDescription("*REQUIRED* Target write model (none | database)");

			parser.Setup<int>('p', "port").Callback(a => port = a).SetDefault(12032).WithDescription(
				"PostgreSQL port (integer)");

			parser.Setup<string>('r', "read-database").Callback(a => readDatabase = a).SetDefault("nv_atlas")
			      .WithDescription(
				      "Database name that the migrator will read from (string)");

			parser.Setup<string>('w', "write-database").Callback(a => writeDatabase = a).SetDefault("nv_atlas").WithDescription(
				"Database name that the migrator will write to (string)");

			parser.Setup<string>('s', "write-schema").Callback(a => schema = a).SetDefault("helpdesk").WithDescription(
				"Database schema that the migrator will write to (string)");

			parser.Setup<string>("log-file").Callback(a => logFile = a)
			      .WithDescription(
				      "(Default: current working directory) Full path to the log file (string)");

			var result = parser.Parse(args);
			// The config is built before the error check so the out parameter is assigned on every
			// path; callers must ignore it when false is returned.
			config = new CommandLineConfig(languageEnum, writeModelMode, port, readDatabase, writeDatabase, schema, logFile);

			if (result.HasErrors)
			{
				Console.WriteLine(result.ErrorText);
				Console.WriteLine("");
				parser.HelpOption.ShowHelp(parser.Options);

				return false;
			}
			// Asking for help prints the listing through the help callback and returns false, so
			// the program stops just as it does on bad input.
			return result.HelpCalled != true;
		}
	}
}
