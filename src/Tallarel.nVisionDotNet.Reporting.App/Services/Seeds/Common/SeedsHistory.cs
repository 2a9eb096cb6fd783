/*
 * Records that a seed step has run, with its id string and the UTC time the record was created.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;

public class SeedsHistory
{
    public string SeedId { get; private set; }

    public DateTime SeedDate { get; private set; }

    private SeedsHistory()
    {
        SeedId = null!;
    }

    public SeedsHistory(SeedId seedId)
    {
        SeedId = seedId.Id;
        SeedDate = DateTime.UtcNow;
    }
}
