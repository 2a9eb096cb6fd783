// Stand-in for Fclp's option types (the package is not served here): ICommandLineOption, the
// fluent setup ICommandLineOptionFluent<T> (Callback, Required, SetDefault, WithDescription) and
// the conversion of a value to the option's type (string, numbers, enums by name ignoring case).
using System;
using System.ComponentModel;
using System.Globalization;

namespace Fclp
{
    public interface ICommandLineOption
    {
        string ShortName { get; }

        string LongName { get; }

        string Description { get; }

        bool IsRequired { get; }

        bool HasDefault { get; }
    }

    public interface ICommandLineOptionFluent<T>
    {
        ICommandLineOptionFluent<T> Callback(Action<T> callback);

        ICommandLineOptionFluent<T> Required();

        ICommandLineOptionFluent<T> SetDefault(T value);

        ICommandLineOptionFluent<T> WithDescription(string description);
    }

    internal abstract class CommandLineOptionBase : ICommandLineOption
    {
        protected CommandLineOptionBase(string shortName, string longName)
        {
            ShortName = shortName;
            LongName = longName;
        }

        public string ShortName { get; }

        public string LongName { get; }

        public string Description { get; protected set; }

        public bool IsRequired { get; protected set; }

        public bool HasDefault { get; protected set; }

        internal string DisplayName => ShortName != null && LongName != null ? $"{ShortName}:{LongName}" : ShortName ?? LongName;

        internal abstract string ValueTypeName { get; }

        internal bool Matches(string name) => name == ShortName || string.Equals(name, LongName, StringComparison.OrdinalIgnoreCase);

        internal abstract bool TryBind(string value);

        internal abstract void BindDefault();
    }

    internal class CommandLineOption<T> : CommandLineOptionBase, ICommandLineOptionFluent<T>
    {
        Action<T> _callback = _ => { };
        T _default;

        public CommandLineOption(string shortName, string longName) : base(shortName, longName)
        {
        }

        internal override string ValueTypeName => typeof(T).IsEnum ? string.Join(" | ", Enum.GetNames(typeof(T))) : typeof(T).Name;

        public ICommandLineOptionFluent<T> Callback(Action<T> callback)
        {
            _callback = callback;
            return this;
        }

        public ICommandLineOptionFluent<T> Required()
        {
            IsRequired = true;
            return this;
        }

        public ICommandLineOptionFluent<T> SetDefault(T value)
        {
            _default = value;
            HasDefault = true;
            return this;
        }

        public ICommandLineOptionFluent<T> WithDescription(string description)
        {
            Description = description;
            return this;
        }

        internal override void BindDefault() => _callback(_default);

        internal override bool TryBind(string value)
        {
            if (value == null)
                return false;

            object converted;
            try
            {
                // A type that has no converter fails here only when a value is given, and is
                // reported like a value that does not convert; Fclp instead throws at Setup for a
                // type it has no parser for.
                converted = typeof(T).IsEnum
                    ? Enum.Parse(typeof(T), value, true)
                    : TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException || ex.InnerException is FormatException || ex.InnerException is OverflowException)
            {
                return false;
            }

            // An enum name parses, and so does any number: only named values are taken.
            if (typeof(T).IsEnum && !Enum.IsDefined(typeof(T), converted))
                return false;

            _callback((T)converted);
            return true;
        }
    }
}
