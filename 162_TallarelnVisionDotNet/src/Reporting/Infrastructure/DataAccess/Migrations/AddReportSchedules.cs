using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Migrations
{
    [DbContext(typeof(NVisionDbContext))]
    [Migration("20260728152853_AddReportSchedules")]
    public partial class AddReportSchedules : Migration
    {
    }
}
