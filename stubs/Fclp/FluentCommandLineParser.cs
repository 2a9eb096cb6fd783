// Stand-in for Fclp's FluentCommandLineParser (the package is not served here): options are set
// up with a short and/or long name, then Parse reads "-x value", "--name value" or "--name=value"
// (also ':'), calls each option's callback with the converted value (or its
// default when absent), and reports missing required options and values that do not convert.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fclp
{
    public class FluentCommandLineParser
    {
        readonly List<CommandLineOptionBase> _options = new List<CommandLineOptionBase>();

        public IEnumerable<ICommandLineOption> Options => _options;

        public IHelpCommandLineOptionFluent HelpOption { get; private set; } = new HelpCommandLineOption(new string[0]);

        public ICommandLineOptionFluent<T> Setup<T>(char shortOption, string longOption) => Add<T>(shortOption.ToString(), longOption);

        public ICommandLineOptionFluent<T> Setup<T>(string longOption) => Add<T>(null, longOption);

        public IHelpCommandLineOptionFluent SetupHelp(params string[] helpArgs)
        {
            var help = new HelpCommandLineOption(helpArgs);
            HelpOption = help;
            return help;
        }

        ICommandLineOptionFluent<T> Add<T>(string shortName, string longName)
        {
            var option = new CommandLineOption<T>(shortName, longName);
            _options.Add(option);
            return option;
        }

        public ICommandLineParserResult Parse(string[] args)
        {
            var result = new CommandLineParserResult();
            var given = ReadArguments(args ?? new string[0], result);

            if (given.Keys.Any(((HelpCommandLineOption)HelpOption).Matches))
            {
                result.HelpCalled = true;
                HelpOption.ShowHelp(Options);
                return result;
            }

            // An unknown option is an error in this stub; Fclp does not fail for one, and lists it
            // among the result's additional options found.
            foreach (var name in given.Keys.Where(n => !_options.Any(o => o.Matches(n))))
                result.Errors.Add($"Unknown option '{name}'.");

            foreach (var option in _options)
            {
                var match = given.FirstOrDefault(g => option.Matches(g.Key));
                if (match.Key == null)
                {
                    if (option.IsRequired)
                        result.Errors.Add($"Option '{option.DisplayName}' is required.");
                    else if (option.HasDefault)
                        option.BindDefault();
                    continue;
                }

                if (!option.TryBind(match.Value))
                    result.Errors.Add($"Option '{option.DisplayName}': '{match.Value}' is not a valid {option.ValueTypeName}.");
            }

            return result;
        }

        /// <summary>
        /// Name (without its prefix) to value; a name followed by another option or by nothing
        /// gets null.
        /// </summary>
        static Dictionary<string, string> ReadArguments(string[] args, CommandLineParserResult result)
        {
            var given = new Dictionary<string, string>();
            for (var i = 0; i < args.Length; i++)
            {
                var name = StripPrefix(args[i]);
                if (name == null)
                {
                    result.Errors.Add($"Unexpected argument '{args[i]}'.");
                    continue;
                }

                string value = null;
                var separator = name.IndexOfAny(new[] { '=', ':' });
                if (separator > 0)
                {
                    value = name.Substring(separator + 1);
                    name = name.Substring(0, separator);
                }
                else if (i + 1 < args.Length && StripPrefix(args[i + 1]) == null)
                {
                    value = args[++i];
                }

                given[name] = value;
            }

            return given;
        }

        static string StripPrefix(string arg)
        {
            if (arg.StartsWith("--"))
                return arg.Substring(2);
            if (arg.Length > 1 && arg[0] == '-' && !char.IsDigit(arg[1]))
                return arg.Substring(1);
            return null;
        }
    }
}
