/*
 * Exposes the DevExpress document viewer endpoints under the ReportOperator policy, a different
 * policy from the designer and query builder, and marks GetLocalization responses cacheable for
 * the maximum duration.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;


namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Controllers;

[Authorize("ReportOperator")]
public sealed class ReportViewerController : WebDocumentViewerController
{
    public ReportViewerController(IWebDocumentViewerMvcControllerService controllerService)
        : base(controllerService) { }

    [HttpGet("[action]")]
    [ResponseCache(Duration = int.MaxValue)]
    public override ActionResult GetLocalization() => base.GetLocalization();
}
