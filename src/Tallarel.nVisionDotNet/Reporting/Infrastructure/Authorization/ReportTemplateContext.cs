/*
 * Reads the current report template's id, URL, name and version number from request headers of the
 * ambient HTTP context. Each property reads the headers again on every get and caches nothing. It
 * finds its header key by a case-insensitive scan of the header keys. It returns null when there
 * is no HTTP context, the header is missing, or the value does not parse.
 */
using System.Web;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.Authorization;

public class ReportTemplateContext(IHttpContextAccessor httpContextAccessor) : IReportTemplateContext
{
    private const string ReportTemplateIdKey = "ReportTemplateId";

    private const string ReportTemplateUrlKey = "ReportTemplateUrl";

    private const string ReportTemplateNameKey = "ReportTemplateName";

    private const string ReportTemplateVersionNumberKey = "ReportTemplateVersionNumber";

    public Guid? Id
    {
        get
        {
            // With no HttpContext the null-conditional chain yields a null key, so the check below
            // returns null instead of throwing.
            var headerKey = httpContextAccessor.HttpContext?.Request.Headers.Keys
                .FirstOrDefault(key => key.Equals(ReportTemplateIdKey, StringComparison.OrdinalIgnoreCase));

            if (string.IsNullOrWhiteSpace(headerKey))
            {
                return null;
            }

            // The header's StringValues converts to a string, joining several values with commas,
            // so a repeated header fails to parse and gives null, as does any non-GUID text.
            return Guid.TryParse(httpContextAccessor.HttpContext?.Request.Headers[headerKey], out var guid)
                   ? guid
                   : null;
        }
    }

    public string? Url
    {
        get
        {
            var headerKey = httpContextAccessor.HttpContext?.Request.Headers.Keys
                .FirstOrDefault(key => key.Equals(ReportTemplateUrlKey, StringComparison.OrdinalIgnoreCase));

            if (string.IsNullOrWhiteSpace(headerKey))
            {
                return null;
            }

            // A header sent twice comes back as one comma-joined string, for example "a,b".
            return httpContextAccessor.HttpContext?.Request.Headers[headerKey];
        }
    }

    public string? Name
    {
        get
        {
            var headerKey = httpContextAccessor.HttpContext?.Request.Headers.Keys
                .FirstOrDefault(key => key.Equals(ReportTemplateNameKey, StringComparison.OrdinalIgnoreCase));

            if (string.IsNullOrWhiteSpace(headerKey))
            {
                return null;
            }

            // The name arrives URL-encoded and is decoded here, so "Sales%20Q1" or "Sales+Q1" both
            // become "Sales Q1".
            return HttpUtility.UrlDecode(httpContextAccessor.HttpContext?.Request.Headers[headerKey]);
        }
    }

    public int? VersionNumber
    {
        get
        {
            var headerKey = httpContextAccessor.HttpContext?.Request.Headers.Keys
                .FirstOrDefault(key => key.Equals(ReportTemplateVersionNumberKey, StringComparison.OrdinalIgnoreCase));

            if (string.IsNullOrWhiteSpace(headerKey))
            {
                return null;
            }

            // "3" gives 3, but "3.0" or a number beyond the int range fails TryParse and gives
            // null.
            return int.TryParse(httpContextAccessor.HttpContext?.Request.Headers[headerKey], out var number)
                ? number
                : null;
        }
    }
}
