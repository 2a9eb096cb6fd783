/*
 * Holds the parsed command-line settings as a fixed value: the constructor copies each argument
 * into a property with a private setter, and the migration service reads them from there.
 */
using System;
using System.IO;
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;

namespace Tallarel.Helpdesk.InitialMigration
{
	internal class CommandLineConfig
	{
		internal CommandLineConfig(LanguageName languageEnum,
			WriteModelMode writeModelMode,
			int port,
			string readDatabase,
			string writeDatabase,
			string writeSchema,
			string logFile)
		{
			WriteModelMode = writeModelMode;
			Port = port;
			ReadDatabase = readDatabase;
			WriteDatabase = writeDatabase;
			WriteSchema = writeSchema;
			LanguageEnum = languageEnum;

			// A null or empty log path becomes Migration.log in the current working directory,
			// e.g. /opt/run/Migration.log when run from /opt/run.
			LogFile = string.IsNullOrEmpty(logFile)
				? Path.Combine(Environment.CurrentDirectory, "Migration.log")
				: logFile;
		}

		public LanguageName LanguageEnum { get; private set; }

		public string LogFile { get; private set; }

		public int Port { get; private set; }

		public string ReadDatabase { get; private set; }

		public string WriteDatabase { get; private set; }

		public WriteModelMode WriteModelMode { get; private set; }

		public string WriteSchema { get; private set; }
	}
}
