/*
 * Checks that CommandLineParser.TryGetConfig reads the options it is given, fills the rest with
 * defaults, falls back to English for a culture it does not know, and returns false for help or
 * for a value that does not parse.
 */
using System;
using System.IO;
using Tallarel.Helpdesk.InitialMigration.DataAccess;
using Tallarel.Helpdesk.InitialMigration.Language;
using Xunit;

namespace Tallarel.Helpdesk.InitialMigration.Tests.CommandLine
{
    public class CommandLineParserTests
    {
        [Fact]
        public void GivenOptionsAreReadAndTheOthersTakeTheirDefaults()
        {
            // Only language, mode and write database are given, mixing long and short names, so
            // the port, read database, schema and log file asserted below can only come from
            // defaults.
            Assert.True(new CommandLineParser().TryGetConfig(new[] { "--language", "pl-PL", "-m", "none", "-w", "target" }, out var config));

            Assert.Equal(LanguageName.PL, config.LanguageEnum);
            Assert.Equal(WriteModelMode.None, config.WriteModelMode);
            Assert.Equal(12032, config.Port);
            Assert.Equal("nv_atlas", config.ReadDatabase);
            Assert.Equal("target", config.WriteDatabase);
            Assert.Equal("helpdesk", config.WriteSchema);
            // The expected path is built from the current directory at run time, so the test holds
            // wherever it runs.
            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "Migration.log"), config.LogFile);
        }

        [Fact]
        public void AnUnknownLanguageFallsBackToEnglish()
        {
            Assert.True(new CommandLineParser().TryGetConfig(new[] { "-l", "xx-XX", "-m", "database" }, out var config));

            Assert.Equal(LanguageName.EN, config.LanguageEnum);
        }

        [Theory]
        [InlineData("--help")]
        [InlineData("-l", "en-US", "-m", "sideways")]
        [InlineData("-l", "en-US", "-m", "database", "-p", "many")]
        public void HelpOrAValueThatDoesNotParseLeavesTheToolUnconfigured(params string[] args)
        {
            // Only the false return is checked; the config that comes out is discarded.
            Assert.False(new CommandLineParser().TryGetConfig(args, out _));
        }
    }
}
