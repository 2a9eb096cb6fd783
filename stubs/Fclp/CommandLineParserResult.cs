// Stand-in for Fclp's parse result (the package is not served here): the errors found and whether
// help was asked for.
using System;
using System.Collections.Generic;

namespace Fclp
{
    public interface ICommandLineParserResult
    {
        bool HasErrors { get; }

        string ErrorText { get; }

        bool HelpCalled { get; }
    }

    internal class CommandLineParserResult : ICommandLineParserResult
    {
        internal List<string> Errors { get; } = new List<string>();

        public bool HasErrors => Errors.Count > 0;

        public string ErrorText => string.Join(Environment.NewLine, Errors);

        public bool HelpCalled { get; internal set; }
    }
}
