using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Migrations
{
    /// <inheritdoc />
    public partial class Init : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Scripts and ScriptVersions reference each other, so this key must go before either
            // table is dropped; otherwise dropping ScriptVersions fails while Scripts still points
            // at a published version.
            migrationBuilder.DropForeignKey(
                name: "FK_Scripts_ScriptVersions_Id_PublishedVersionNumber",
                schema: "script",
                table: "Scripts");

            migrationBuilder.DropTable(
                name: "CommandOutbox",
                schema: "script");

            migrationBuilder.DropTable(
                name: "ScriptExecutionResults",
                schema: "script");

            migrationBuilder.DropTable(
                name: "SeedsHistory",
                schema: "script");

            // Dropped after its dependents and before Scripts, whose rows it references.
            migrationBuilder.DropTable(
                name: "ScriptVersions",
                schema: "script");

            migrationBuilder.DropTable(
                name: "Scripts",
                schema: "script");

            // Last, since Scripts references categories.
            migrationBuilder.DropTable(
                name: "ScriptCategories",
                schema: "script");
        }
    }
}
