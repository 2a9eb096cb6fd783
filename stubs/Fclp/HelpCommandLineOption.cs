// Stand-in for Fclp's help option (the package is not served here): the names that ask for help,
// and ShowHelp, which hands the formatted list of options to the help callback.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fclp
{
    public interface IHelpCommandLineOptionFluent
    {
        IHelpCommandLineOptionFluent Callback(Action<string> callback);

        void ShowHelp(IEnumerable<ICommandLineOption> options);
    }

    internal class HelpCommandLineOption : IHelpCommandLineOptionFluent
    {
        readonly string[] _names;
        Action<string> _callback = _ => { };

        public HelpCommandLineOption(string[] names)
        {
            _names = names;
        }

        internal bool Matches(string name) => _names.Contains(name, StringComparer.OrdinalIgnoreCase);

        public IHelpCommandLineOptionFluent Callback(Action<string> callback)
        {
            _callback = callback;
            return this;
        }

        public void ShowHelp(IEnumerable<ICommandLineOption> options)
        {
            var text = new StringBuilder();
            foreach (var option in options)
            {
                var names = string.Join(", ", new[] { option.ShortName == null ? null : "-" + option.ShortName, option.LongName == null ? null : "--" + option.LongName }.Where(n => n != null));
                text.AppendLine($"\t{names}\t\t{option.Description}");
            }

            _callback(text.ToString());
        }
    }
}
