using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.ReportTemplates;

/// <summary>
/// A single layout revision of a ReportTemplate. Versions are append-only:
/// a new version row is created each time the layout (Report Layout byte[]) changes.
/// This keeps the key technical data — the exact layout a completed report document was generated from — stable.
/// </summary>
public class ReportTemplateVersion : Entity<Guid>, ICreationAudited
{
    /// <summary>
    /// Audit fields left to be set outside this constructor.
    /// </summary>
    public DateTime CreatedDate { get; set; }
    public int? CreatedBy { get; set; }

    public Guid ReportTemplateId { get; private init; }
    public int Number { get; private init; }
    public byte[] LayoutData { get; private init; }

    /// <summary>
    /// Internal so versions are only created through ReportTemplate.
    /// </summary>
    internal ReportTemplateVersion(Guid reportTemplateId, int number, byte[] layoutData)
    {
        // number is an int and never null, so this check always passes; only layoutData is
        // effectively validated.
        ArgumentNullException.ThrowIfNull(number, nameof(number));
        ArgumentNullException.ThrowIfNull(layoutData, nameof(layoutData));

        Id = NewId.NextGuid();
        ReportTemplateId = reportTemplateId;
        Number = number;
        LayoutData = layoutData;
    }
}
