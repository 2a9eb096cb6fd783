/*
 * Holds the form fields for importing a report template layout: an uploaded XML file, a url, a
 * name and a folder id, all required, plus an optional description.
 */
using Microsoft.AspNetCore.Http;
using System;

namespace Tallarel.nVisionDotNet.Reporting.Api.Requests;

public record ImportReportTemplateLayoutRequest
{
    public required string Url { get; init; }
    public required string Name { get; init; }
    public required Guid FolderId { get; init; }
    public string? Description { get; init; }
    public required IFormFile XmlFile { get; init; }
}
