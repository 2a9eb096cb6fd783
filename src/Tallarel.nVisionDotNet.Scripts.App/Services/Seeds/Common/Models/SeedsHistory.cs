/*
 * Records a finished seed by id with its UTC creation time, and the private constructor lets EF
 * Core materialize rows.
 */
namespace Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common.Models;

public class SeedsHistory
{
    public string SeedId { get; private set; } = null!;
    public DateTime SeedDate { get; private set; }

    private SeedsHistory()
    {

    }

    public SeedsHistory(string seedId)
    {
        SeedId = seedId;
        SeedDate = DateTime.UtcNow;
    }
}
