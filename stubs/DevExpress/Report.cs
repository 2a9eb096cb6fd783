// Stand-in for DevExpress XtraReports (not served; a renderer): the report object model that the
// Reporting module reads and changes (parameters, bands, controls, styles, localization items) and its
// layout, kept as plain XML under the root XtraReportsLayoutSerializer.
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using DevExpress.Data.Browsing;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Sql;
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public enum DataBindingMode { Bindings, Expressions, ExpressionsAdvanced }
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }
    public enum HorizontalAnchorStyles { None = 0, Left = 1, Right = 2, Both = 3 }

    public class ExpressionBinding
    {
        public ExpressionBinding(string propertyName, string expression) { PropertyName = propertyName; Expression = expression; }
        public string PropertyName { get; }
        public string Expression { get; }
    }

    public class XRControl : IDisposable
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public float HeightF { get; set; }
        public SizeF SizeF { get; set; }
        public DXFont? Font { get; set; }
        public Color ForeColor { get; set; }
        public List<XRControl> Controls { get; } = [];
        /// <summary>
        /// Dispose has an empty body in this stub, so disposing a control or report frees nothing
        /// and changes nothing; the library's XRControl is a Component, and its Dispose releases
        /// the control.
        /// </summary>
        public void Dispose() { }
    }

    public class XRLabel : XRControl
    {
        public bool AllowMarkupText { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public TextAlignment TextAlignment { get; set; }
    }

    public abstract class Band : XRControl
    {
        internal abstract string Kind { get; }
    }

    public class ReportHeaderBand : Band { internal override string Kind => "ReportHeader"; }
    public class PageHeaderBand : Band { internal override string Kind => "PageHeader"; }
    public class DetailBand : Band { internal override string Kind => "Detail"; }
    public class PageFooterBand : Band { internal override string Kind => "PageFooter"; }
    public class TopMarginBand : Band { internal override string Kind => "TopMargin"; }
    public class BottomMarginBand : Band { internal override string Kind => "BottomMargin"; }

    public class BandCollection : List<Band>
    {
        public Band? GetBandByType(Type bandType) => this.FirstOrDefault(x => x.GetType() == bandType);

        internal static Band Create(string kind) => kind switch
        {
            "ReportHeader" => new ReportHeaderBand(),
            "PageHeader" => new PageHeaderBand(),
            "PageFooter" => new PageFooterBand(),
            "TopMargin" => new TopMarginBand(),
            "BottomMargin" => new BottomMarginBand(),
            _ => new DetailBand()
        };
    }

    public class XRControlStyle
    {
        public string Name { get; set; } = "";
    }

    public class XRControlStyleSheet : List<XRControlStyle>
    {
    }

    public class Margins
    {
        public int Left { get; set; } = 100;
        public int Right { get; set; } = 100;
        public int Top { get; set; } = 100;
        public int Bottom { get; set; } = 100;
    }

    /// <summary>
    /// A report: its parameters, data source, bands and localization, loaded from and saved to the
    /// plain XML layout; CreateDocumentAsync runs the data source, the ExportTo methods write it.
    /// </summary>
    public partial class XtraReport : XRControl, IDataContextContainer
    {
        private readonly Dictionary<Type, object> _services = [];

        public XtraReport() { Name = "XtraReport"; }

        public string? DisplayName { get; set; }
        public object Tag { get; set; } = "";
        public object? DataSource { get; set; }
        public string? DataMember { get; set; }
        public ParameterCollection Parameters { get; } = [];
        public BandCollection Bands { get; } = [];
        public XRControlStyleSheet StyleSheet { get; } = [];
        public LocalizationItemCollection LocalizationItems { get; } = [];
        public ReportUnit ReportUnit { get; set; }
        public string PaperKind { get; set; } = "A4";
        public int PageWidth { get; set; } = 827;
        public int PageHeight { get; set; } = 1169;
        public bool Landscape { get; set; }
        public Margins Margins { get; set; } = new();
        public float RightF => PageWidth - Margins.Left - Margins.Right;
        public ExportOptions ExportOptions { get; } = new();
        public DataContext DataContext => new(this);

        public void AddService<T>(T service) where T : notnull => _services[typeof(T)] = service;

        public T? GetService<T>() where T : class => _services.TryGetValue(typeof(T), out var service) ? (T)service : null;

        public static XtraReport FromStream(Stream stream, bool loadState)
        {
            var report = new XtraReport();
            report.LoadLayout(stream);
            return report;
        }

        public void LoadLayout(Stream stream)
        {
            var root = XDocument.Load(stream).Root ?? throw new InvalidDataException("The report layout is empty.");
            if (root.Name.LocalName != "XtraReportsLayoutSerializer")
                throw new InvalidDataException("The report layout's root is not XtraReportsLayoutSerializer.");

            Name = (string?)root.Attribute("Name") ?? Name;
            DisplayName = (string?)root.Attribute("DisplayName");
            Landscape = (bool?)root.Attribute("Landscape") ?? false;
            Parameters.Clear();
            foreach (var item in root.Element("Parameters")?.Elements() ?? [])
                Parameters.Add(Parameter.Read(item));

            DataSource = root.Element("DataSource") is { } dataSource ? ReadDataSource(dataSource) : null;
            DataMember = (string?)root.Element("DataSource")?.Attribute("DataMember");

            Bands.Clear();
            foreach (var item in root.Element("Bands")?.Elements() ?? [])
            {
                var band = BandCollection.Create((string?)item.Attribute("Kind") ?? "Detail");
                band.Name = (string?)item.Attribute("Name") ?? band.Kind;
                band.HeightF = (float?)item.Attribute("HeightF") ?? 0;
                foreach (var label in item.Elements())
                    band.Controls.Add(new XRLabel { Name = (string?)label.Attribute("Name") ?? "", Text = (string?)label.Attribute("Text") ?? "" });
                Bands.Add(band);
            }

            StyleSheet.Clear();
            foreach (var item in root.Element("StyleSheet")?.Elements() ?? [])
                StyleSheet.Add(new XRControlStyle { Name = (string?)item.Attribute("Name") ?? "" });

            LocalizationItems.Clear();
            foreach (var item in root.Element("LocalizationItems")?.Elements() ?? [])
            {
                var componentName = (string?)item.Attribute("Component");
                object? component = componentName == null || componentName == Name ? this : FindControl(componentName);
                LocalizationItems.Add(new LocalizationItem(component, (string?)item.Attribute("Culture") ?? "Default",
                    (string?)item.Attribute("Path") ?? "", (string?)item.Attribute("Data") ?? ""));
            }
        }

        public void SaveLayoutToXml(Stream stream)
        {
            var root = new XElement("XtraReportsLayoutSerializer",
                new XAttribute("Name", Name),
                DisplayName is null ? null : new XAttribute("DisplayName", DisplayName),
                new XAttribute("Landscape", Landscape),
                new XElement("Parameters", Parameters.Select(x => x.Write())),
                WriteDataSource(),
                new XElement("Bands", Bands.Select(band => new XElement("Band",
                    new XAttribute("Kind", band.Kind), new XAttribute("Name", band.Name), new XAttribute("HeightF", band.HeightF),
                    band.Controls.Select(c => new XElement("Label", new XAttribute("Name", c.Name), new XAttribute("Text", c.Text)))))),
                new XElement("StyleSheet", StyleSheet.Select(x => new XElement("Style", new XAttribute("Name", x.Name)))),
                new XElement("LocalizationItems", LocalizationItems.Select(x => new XElement("Item",
                    new XAttribute("Component", (x.Component as XRControl)?.Name ?? Name),
                    new XAttribute("Culture", x.Culture), new XAttribute("Path", x.Path), new XAttribute("Data", x.Data)))));
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(stream);
        }

        /// <summary>
        /// Puts the texts of the given culture (or of its two-letter language) in place of the
        /// defaults: the display name and the texts of named controls.
        /// </summary>
        public void ApplyLocalization(string culture)
        {
            var items = LocalizationItems.Where(x => x.Culture == culture).ToList();
            if (items.Count == 0 && culture.Length >= 2)
                items = LocalizationItems.Where(x => x.Culture == culture[..2]).ToList();

            // Only two kinds of item take effect in this stub: the report's DisplayName and a
            // control's Text. Items with any other path are skipped. The library's
            // ApplyLocalization also applies the other localized properties it stores, such as
            // control sizes and positions.
            foreach (var item in items)
            {
                if (item.Component == this && item.Path == "DisplayName")
                    DisplayName = item.Data;
                else if (item.Component is XRControl control && item.Path == "Text")
                    control.Text = item.Data;
            }
        }

        private XRControl? FindControl(string name) =>
            Bands.SelectMany(x => x.Controls.Prepend(x)).FirstOrDefault(x => x.Name == name);

        private static object ReadDataSource(XElement element)
        {
            var kind = (string?)element.Attribute("Kind");
            if (kind == "Object")
            {
                var typeName = (string?)element.Attribute("Type") ?? "";
                var type = Type.GetType(typeName) ?? throw new InvalidDataException($"The data source type {typeName} is not known.");
                if (!DevExpress.Utils.DeserializationSettings.IsTrusted(type))
                    throw new InvalidDataException($"The data source type {typeName} is not trusted.");
                var objectDataSource = new ObjectDataSource { Name = (string?)element.Attribute("Name") ?? "", DataSource = type, DataMember = (string?)element.Attribute("DataMember") };
                foreach (var item in element.Elements("Parameter"))
                    objectDataSource.Parameters.Add(QueryParameter.Read(item));
                return objectDataSource;
            }

            var sqlDataSource = new SqlDataSource((string?)element.Attribute("ConnectionName") ?? "") { Name = (string?)element.Attribute("Name") ?? "" };
            foreach (var query in element.Elements("Query"))
            {
                var sqlQuery = new CustomSqlQuery((string?)query.Attribute("Name") ?? "", (string?)query.Attribute("Sql") ?? "");
                foreach (var item in query.Elements("Parameter"))
                    sqlQuery.Parameters.Add(QueryParameter.Read(item));
                sqlDataSource.Queries.Add(sqlQuery);
            }
            return sqlDataSource;
        }

        private XElement? WriteDataSource() => DataSource switch
        {
            SqlDataSource sql => new XElement("DataSource", new XAttribute("Kind", "Sql"), new XAttribute("Name", sql.Name),
                new XAttribute("ConnectionName", sql.ConnectionName), DataMember is null ? null : new XAttribute("DataMember", DataMember),
                sql.Queries.Select(q => new XElement("Query", new XAttribute("Name", q.Name), new XAttribute("Sql", q.Sql), q.Parameters.Select(p => p.Write())))),
            ObjectDataSource obj => new XElement("DataSource", new XAttribute("Kind", "Object"), new XAttribute("Name", obj.Name),
                new XAttribute("Type", (obj.DataSource as Type ?? obj.DataSource?.GetType())?.AssemblyQualifiedName ?? ""),
                obj.DataMember is null ? null : new XAttribute("DataMember", obj.DataMember), obj.Parameters.Select(p => p.Write())),
            _ => null
        };
    }

    public static class TypeNames
    {
        public static Type Resolve(string? name) => name switch
        {
            null or "" or "System.String" => typeof(string),
            _ => Type.GetType(name) ?? typeof(string)
        };

        public static object? Parse(string? text, Type type)
        {
            if (text is null) return null;
            if (type == typeof(string)) return text;
            if (type == typeof(Guid)) return Guid.Parse(text);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        public static string? Format(object? value) => value switch
        {
            null => null,
            DateTime d => d.ToString("O", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString()
        };
    }
}

namespace DevExpress.XtraReports.Localization
{
    public class LocalizationItem(object? component, string culture, string path, string data)
    {
        public object? Component { get; } = component;
        public string Culture { get; } = culture;
        public string Path { get; } = path;
        public string Data { get; set; } = data;
    }

    public class LocalizationItemCollection : List<LocalizationItem>
    {
        public string[] GetCultures() => this.Select(x => x.Culture).Distinct().ToArray();
    }
}

namespace DevExpress.XtraReports.Parameters
{
    using DevExpress.XtraReports.UI;

    public class Range<T>(T start, T end)
    {
        public T Start { get; } = start;
        public T End { get; } = end;
    }

    public abstract class ValueSourceSettings
    {
    }

    public class RangeParametersSettings : ValueSourceSettings
    {
        public Parameter? StartParameter { get; set; }
        public Parameter? EndParameter { get; set; }
    }

    public class LookUpValue(object? value, string? description)
    {
        public object? Value { get; } = value;
        public string? Description { get; } = description;
        public string? RealDescription => Description ?? Value?.ToString();
    }

    public class LookUpValueCollection : List<LookUpValue>
    {
    }

    public class StaticListLookUpSettings : ValueSourceSettings
    {
        public LookUpValueCollection LookUpValues { get; } = [];
    }

    /// <summary>
    /// Lookup values read from a column pair of the report's data source.
    /// </summary>
    public class DynamicListLookUpSettings : ValueSourceSettings
    {
        public string? DataMember { get; set; }
        public string ValueMember { get; set; } = "";
        public string DisplayMember { get; set; } = "";
    }

    public static class LookUpHelper
    {
        public static LookUpValueCollection GetLookUpValues(DynamicListLookUpSettings settings, DevExpress.Data.Browsing.DataContext context, object? dataContextProvider)
        {
            var collection = new LookUpValueCollection();
            foreach (var row in context.Report.FetchRows(settings.DataMember, CancellationToken.None).GetAwaiter().GetResult().Rows)
                collection.Add(new LookUpValue(row.GetValueOrDefault(settings.ValueMember), row.GetValueOrDefault(settings.DisplayMember)?.ToString()));
            return collection;
        }
    }

    public class Parameter
    {
        public string Name { get; set; } = "";
        public string? Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public bool MultiValue { get; set; }
        public bool AllowNull { get; set; }
        public object? Value { get; set; }
        public ValueSourceSettings? ValueSourceSettings { get; set; }
        public List<ExpressionBinding> ExpressionBindings { get; } = [];

        internal static Parameter Read(System.Xml.Linq.XElement element)
        {
            var parameter = new Parameter
            {
                Name = (string?)element.Attribute("Name") ?? "",
                Description = (string?)element.Attribute("Description"),
                Type = TypeNames.Resolve((string?)element.Attribute("Type")),
                MultiValue = (bool?)element.Attribute("MultiValue") ?? false,
                AllowNull = (bool?)element.Attribute("AllowNull") ?? false,
            };
            parameter.Value = TypeNames.Parse((string?)element.Attribute("Value"), parameter.Type);
            if ((string?)element.Attribute("ValueExpression") is { } expression)
                parameter.ExpressionBindings.Add(new ExpressionBinding(nameof(Value), expression));
            if ((bool?)element.Attribute("Range") == true)
                parameter.ValueSourceSettings = new RangeParametersSettings
                {
                    StartParameter = new Parameter { Name = parameter.Name + "_Start", Type = parameter.Type },
                    EndParameter = new Parameter { Name = parameter.Name + "_End", Type = parameter.Type }
                };
            else if (element.Element("StaticList") is { } list)
            {
                var settings = new StaticListLookUpSettings();
                foreach (var item in list.Elements())
                    settings.LookUpValues.Add(new LookUpValue(TypeNames.Parse((string?)item.Attribute("Value"), parameter.Type), (string?)item.Attribute("Description")));
                parameter.ValueSourceSettings = settings;
            }
            else if (element.Element("DynamicList") is { } dynamic)
                parameter.ValueSourceSettings = new DynamicListLookUpSettings
                {
                    DataMember = (string?)dynamic.Attribute("DataMember"),
                    ValueMember = (string?)dynamic.Attribute("ValueMember") ?? "",
                    DisplayMember = (string?)dynamic.Attribute("DisplayMember") ?? ""
                };
            return parameter;
        }

        internal System.Xml.Linq.XElement Write()
        {
            var element = new System.Xml.Linq.XElement("Item",
                new System.Xml.Linq.XAttribute("Name", Name),
                new System.Xml.Linq.XAttribute("Type", Type.FullName!),
                new System.Xml.Linq.XAttribute("MultiValue", MultiValue),
                new System.Xml.Linq.XAttribute("AllowNull", AllowNull));
            if (Description != null) element.SetAttributeValue("Description", Description);
            if (Value is not null and not Array and not IRange) element.SetAttributeValue("Value", TypeNames.Format(Value));
            if (ExpressionBindings.FirstOrDefault(x => x.PropertyName == nameof(Value)) is { } binding)
                element.SetAttributeValue("ValueExpression", binding.Expression);
            switch (ValueSourceSettings)
            {
                case RangeParametersSettings:
                    element.SetAttributeValue("Range", true);
                    break;
                case StaticListLookUpSettings list:
                    element.Add(new System.Xml.Linq.XElement("StaticList", list.LookUpValues.Select(x => new System.Xml.Linq.XElement("LookUpValue",
                        new System.Xml.Linq.XAttribute("Value", TypeNames.Format(x.Value) ?? ""), new System.Xml.Linq.XAttribute("Description", x.Description ?? "")))));
                    break;
                case DynamicListLookUpSettings dynamic:
                    element.Add(new System.Xml.Linq.XElement("DynamicList", new System.Xml.Linq.XAttribute("DataMember", dynamic.DataMember ?? ""),
                        new System.Xml.Linq.XAttribute("ValueMember", dynamic.ValueMember), new System.Xml.Linq.XAttribute("DisplayMember", dynamic.DisplayMember)));
                    break;
            }
            return element;
        }
    }

    internal interface IRange
    {
    }

    public class ParameterCollection : List<Parameter>
    {
        public Parameter? this[string name] => this.FirstOrDefault(x => x.Name == name);
    }
}

namespace DevExpress.Data.Browsing
{
    using DevExpress.XtraReports.UI;

    public class DataContext(XtraReport report)
    {
        internal XtraReport Report { get; } = report;
    }

    public interface IDataContextContainer
    {
        DataContext DataContext { get; }
    }
}

namespace DevExpress.Drawing
{
    public class DXFont(string name, float size)
    {
        public string Name { get; } = name;
        public float Size { get; } = size;
    }
}

namespace DevExpress.XtraReports.Configuration
{
    using DevExpress.XtraReports.UI;

    public class UserDesignerOptions
    {
        public DataBindingMode DataBindingMode { get; set; }
    }

    public class Settings
    {
        public static Settings Default { get; } = new();
        public UserDesignerOptions UserDesignerOptions { get; } = new();
    }
}

namespace DevExpress.XtraReports
{
    using DevExpress.XtraReports.UI;

    public static class DataSourceManager
    {
        /// <summary>
        /// The report's own data source when it is of the asked kind (the stand-in has no
        /// subreport data sources of its own).
        /// </summary>
        public static IEnumerable<T> GetDataSources<T>(XtraReport report, bool includeSubReports) where T : class
        {
            if (report.DataSource is T dataSource)
                yield return dataSource;
        }
    }
}

namespace DevExpress.XtraReports.Services
{
    using DevExpress.XtraReports.UI;

    public class ReportProviderContext
    {
    }

    public interface IReportProvider
    {
        XtraReport GetReport(string id, ReportProviderContext context);
    }
}

namespace DevExpress.Utils
{
    /// <summary>
    /// Types a layout may name as its object data source.
    /// </summary>
    public static class DeserializationSettings
    {
        private static readonly HashSet<Type> Trusted = [];

        public static void RegisterTrustedClass(Type type)
        {
            lock (Trusted) Trusted.Add(type);
        }

        public static bool IsTrusted(Type type)
        {
            lock (Trusted) return Trusted.Contains(type);
        }
    }
}
