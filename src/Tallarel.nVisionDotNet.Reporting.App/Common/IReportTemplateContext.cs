/*
 * A read-only view of a report template: an optional Id, a Url, a Name and an optional version
 * number.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Common
{
    public interface IReportTemplateContext
    {
        public Guid? Id { get; }

        public string Url { get; }

        public string Name { get; }

        public int? VersionNumber { get; }
    }
}
