/*
 * Exposes the DevExpress query builder endpoints under the ReportAdmin policy; Invoke accepts GET,
 * POST and OPTIONS and forwards to the base, and GetLocalization responses are cacheable for the
 * maximum duration.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DevExpress.AspNetCore.Reporting.QueryBuilder;
using DevExpress.AspNetCore.Reporting.QueryBuilder.Native.Services;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Controllers;

[Authorize("ReportAdmin")]
public sealed class ReportQueryBuilderController : QueryBuilderController
{
    public ReportQueryBuilderController(IQueryBuilderMvcControllerService controllerService)
        : base(controllerService) { }

    [HttpGet]
    [HttpPost]
    [HttpOptions]
    public override Task<IActionResult> Invoke() => base.Invoke();

    [HttpGet("[action]")]
    [ResponseCache(Duration = int.MaxValue)]
    public override ActionResult GetLocalization() => base.GetLocalization();
}
