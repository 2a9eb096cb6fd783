/*
 * Helpers that read, copy and change DevExpress report objects: tag metadata, bands, styles, page
 * setup, report parameters, SQL query parameters and localization data. The parameter helpers
 * build on each other: SetParameter strips Value expression bindings and then assigns, and
 * SetLanguageParameter uses it with the lookup values from GetParameterLanguages. The SQL helpers
 * reach queries only when the report's data source is a SqlDataSource, and return empty results or
 * false otherwise. Localization text comes from embedded JSON resources, which are read through
 * ResourceReader and filtered or parsed into dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Helpers;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Services.Storages.Models;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions;

internal static class XtraReportExtensions
{
    /// <summary>
    /// A blank tag yields a fresh ReportTag; otherwise the tag text is parsed as ReportTag JSON,
    /// falling back to a fresh ReportTag when it parses to null.
    /// </summary>
    internal static ReportTag GetTag(this XtraReport report)
    {
        return string.IsNullOrWhiteSpace(report.Tag.ToString())
            ? new ReportTag()
            : JsonConvert.DeserializeObject<ReportTag>(report.Tag.ToString() ?? "") ?? new ReportTag();
    }

    /// <summary>
    /// After this call, GetTag returns a default ReportTag, because the tag text is blank.
    /// </summary>
    internal static void ClearTag(this XtraReport report)
    {
        report.Tag = string.Empty;
    }

    /// <summary>
    /// Saves the report layout as XML into a memory stream and returns the bytes.
    /// </summary>
    internal static byte[] ToByteArray(this XtraReport report)
    {
        using var ms = new MemoryStream();

        report.SaveLayoutToXml(ms);

        return ms.ToArray();
    }

    /// <summary>
    /// Keeps at most one band of the new band's runtime type by removing any existing band of that
    /// type before adding. A null band changes nothing.
    /// </summary>
    internal static void ReplaceBand(this XtraReport report, Band newBand)
    {
        if (newBand == null)
        {
            return;
        }
        
        var foundBand = report.Bands.GetBandByType(newBand.GetType());
            
        if (foundBand != null)
        {
            report.Bands.Remove(foundBand);
        }

        report.Bands.Add(newBand);
    }

    /// <summary>
    /// Empties the controls of the band of the given type and keeps the band itself; if no such
    /// band exists, nothing happens.
    /// </summary>
    internal static void ClearBandControls(this XtraReport report, Type bandType)
    {
        var band = report.Bands.GetBandByType(bandType);
        
        if (band == null)
        {
            return;
        }

        band.Controls.Clear();
    }

    internal static void CopyStyles(this XtraReport report, XtraReport sourceReport)
    {
        report.StyleSheet.AddRange(sourceReport.StyleSheet.ToArray());
    }

    internal static void CopyParameters(this XtraReport report, XtraReport sourceReport)
    {
        report.Parameters.AddRange(sourceReport.Parameters.Cast<Parameter>().ToArray());
    }

    /// <summary>
    /// Assigns the unit first, ahead of the width, height and margins that are measured in it.
    /// </summary>
    internal static void CopyPageSettings(this XtraReport report, XtraReport sourceReport)
    {
        report.ReportUnit = sourceReport.ReportUnit;
        report.PaperKind = sourceReport.PaperKind;
        report.PageWidth = sourceReport.PageWidth;
        report.PageHeight = sourceReport.PageHeight;
        report.Landscape = sourceReport.Landscape;
        report.Margins = sourceReport.Margins;
    }

    /// <summary>
    /// Throws when no parameter has the given name. Expressions bound to Value are removed before
    /// assigning, so the assigned value is the one this method leaves in place.
    /// </summary>
    internal static void SetParameter(this XtraReport report, string name, object value)
    {
        var parameter = report.Parameters[name];

        if (parameter is null)
        {
            throw new Exception($"Not found parameter with name {name} for XtraReport.");
        }
        
        parameter.RemoveValueExpressions();

        parameter.Value = value;
    }

    private static void RemoveValueExpressions(this Parameter parameter)
    {
        parameter.RemoveOwnValueExpressions();
        
        // For a range parameter, the start and end parameters carry their own bindings, so they
        // are cleared too.
        if (parameter.ValueSourceSettings is RangeParametersSettings settings)
        {
            settings.StartParameter?.RemoveOwnValueExpressions();
            settings.EndParameter?.RemoveOwnValueExpressions();
        }
    }

    private static void RemoveOwnValueExpressions(this Parameter parameter)
    {
        // Walks backwards so that RemoveAt does not shift bindings that have not been checked yet.
        // Only bindings that target Value are removed.
        for (var i = parameter.ExpressionBindings.Count - 1; i >= 0; i--)
        {
            if (parameter.ExpressionBindings[i].PropertyName == nameof(Parameter.Value))
            {
                parameter.ExpressionBindings.RemoveAt(i);
            }
        }
    }

    internal static Parameter GetParameter(this XtraReport report, string name)
    {
        return report.Parameters[name];
    }

    internal static List<Parameter> GetParameters(this XtraReport report)
    {
        return report.Parameters.Cast<Parameter>().ToList();
    }

    internal static List<SqlQuery> GetSqlQueries(this XtraReport report)
    {
        if (report.DataSource is SqlDataSource dataSource)
        {
            // Returns an empty list when the data source is not a SqlDataSource or has no query
            // collection.
            return dataSource.Queries?.ToList() ?? new List<SqlQuery>();
        }

        return new List<SqlQuery>();
    }

    internal static List<QueryParameter> GetSqlQueryParameters(this XtraReport report, string queryName)
    {
        // Uses the first query with a matching name. If the report has no SQL source or no such
        // query, the result is an empty list.
        var query = (report.DataSource as SqlDataSource)?.Queries?.FirstOrDefault(x => x.Name == queryName);

        if (query is null)
        {
            return new List<QueryParameter>();
        }

        return query.Parameters.ToList();
    }

    /// <summary>
    /// Returns false when there is no SQL source or matching query, or when no parameter matches
    /// both the name and the exact type. For example, a parameter named "id" with Int32 type is not
    /// found if Int64 is asked for.
    /// </summary>
    internal static bool TrySetSqlQueryParameter(this XtraReport report, string queryName, string parameterName,
        Type parameterType, object parameterValue)
    {
        var query = (report.DataSource as SqlDataSource)?.Queries?.FirstOrDefault(x => x.Name == queryName);

        if (query is null)
        {
            return false;
        }

        var parameter = query.Parameters
            ?.FirstOrDefault(x => x.Name == parameterName && x.Type == parameterType);

        if (parameter is null)
        {
            return false;
        }

        parameter.Value = parameterValue;

        return true;
    }

    internal static XtraReport TranslateSqlParameters(this XtraReport report,
        IStringLocalizer<ReportTemplateLayout> localizer, string? culture = null)
    {
        foreach (var dataSourceQuery in report.GetSqlQueries())
        {
            // Only string parameters whose name starts with "text_" are translated, and the
            // parameter name is used as the resource key.
            var queryParameters = report.GetSqlQueryParameters(dataSourceQuery.Name)
                .Where(x => x.Name.StartsWith("text_") && x.Type == typeof(string))
                .ToList();

            foreach (var queryParameter in queryParameters)
            {
                var key = queryParameter.Name;

                var translatedValue = string.IsNullOrWhiteSpace(culture)
                    ? localizer.GetStringValue(key)
                    : localizer.GetStringValue(key, culture);

                // A blank result, or one equal to the key, counts as untranslated and leaves the
                // current value unchanged.
                if (!string.IsNullOrWhiteSpace(translatedValue) && translatedValue != key)
                {
                    queryParameter.Value = translatedValue;
                }
            }
        }

        return report;
    }

    /// <summary>
    /// Returns the report unchanged when it has no Language parameter. For call language "de-CH"
    /// and host language "fr-FR", the candidates are "de-CH", "de", "fr-FR", "fr", "en-US" and
    /// "en". The first non-blank candidate found in the parameter's lookup values is assigned.
    /// </summary>
    internal static XtraReport SetLanguageParameter(this XtraReport report, string callContextLanguage,
        string hostSettingsLanguage)
    {
        if (report.GetLanguageParameter() is null)
        {
            return report;
        }

        var languages = report.GetParameterLanguages();

        var fallbackLanguages = new[]
        {
            callContextLanguage,
            GetTwoLetterLanguageCode(callContextLanguage),
            hostSettingsLanguage,
            GetTwoLetterLanguageCode(hostSettingsLanguage),
            "en-US",
            GetTwoLetterLanguageCode("en-US")
        };
        
        foreach (var fallbackLanguage in fallbackLanguages)
        {
            if (string.IsNullOrWhiteSpace(fallbackLanguage) || !languages.Contains(fallbackLanguage))
            {
                continue;
            }

            report.SetParameter("Language", fallbackLanguage);

            break;
        }
        
        return report;
    }

    internal static Parameter? GetLanguageParameter(this XtraReport report)
    {
        return report.GetParameter("Language");
    }

    internal static List<string> GetParameterLanguages(this XtraReport report)
    {
        var languageParameter = report.GetLanguageParameter();

        if (languageParameter is null)
        {
            return new List<string>();
        }

        // Languages come only from a static lookup list. Any other value source gives an empty
        // list, so SetLanguageParameter then assigns nothing.
        return languageParameter.ValueSourceSettings is not StaticListLookUpSettings settings
            ? new List<string>()
            : settings.LookUpValues.Select(x => x.Value.ToString() ?? "").ToList();
    }

    internal static List<string> GetLocalizationLanguages(this XtraReport report)
    {
        var cultures = report.LocalizationItems.GetCultures();

        // The culture named "Default" is reported as "en-US".
        return cultures.Select(culture => culture == "Default" ? "en-US" : culture).ToList();
    }
    
    public static List<LocalizationItem> GetLocalizationItems(this XtraReport report)
    {
        var json = ResourceReader.Read(typeof(XtraReportHelper), "ReportLocalizationItems.json");

        var items = JsonConvert.DeserializeObject<ReportLocalizationItems>(json)
                    ?? new ReportLocalizationItems();

        // Because && binds tighter than ||, an item is kept when its path is supported and its
        // text is not excluded, or when it matches an explicit entry by report name, path and
        // component name.
        return report.LocalizationItems.Where(x =>
                items.SupportedPaths.Contains(x.Path) && !items.ExcludedTexts.Contains(x.Data)
                || items.SupportedItems.Any(i =>
                    i.ReportName == report.Name && i.Path == x.Path && i.ComponentName == x.GetComponentName()))
            .ToList();
    }

    public static Dictionary<string, string> GetJsonLocalizationItems(this XtraReport report, string culture)
    {
        // For a report named "Invoice" and culture "de-DE", this reads
        // "ReportTemplates.Invoice.de-DE.json". A missing or blank resource yields an empty
        // dictionary.
        var fileName = $"ReportTemplates.{report.Name}.{culture}.json";

        var json = ResourceReader.TryRead(typeof(ReportTemplateLayout), fileName);

        if (string.IsNullOrWhiteSpace(json))
        {
            return new Dictionary<string, string>();
        }

        return JsonConvert.DeserializeObject<Dictionary<string, string>>(json)
               ?? new Dictionary<string, string>();
    }

    public static string? GetComponentName(this LocalizationItem localizationItem)
    {
        // Reads a public "Name" property through reflection. The result is null if the component
        // is null, has no such property, or holds a null name.
        return localizationItem.Component?.GetType().GetProperty("Name")?.GetValue(localizationItem.Component)?.ToString();
    }

    internal static string GetTwoLetterLanguageCode(string cultureCode)
    {
        // Returns an empty string for null, empty or one-character input; otherwise returns the
        // first two characters, so "en-US" gives "en".
        if (string.IsNullOrEmpty(cultureCode) || cultureCode.Length < 2)
        {
            return string.Empty;
        }

        return cultureCode.Substring(0, 2);
    }
}
