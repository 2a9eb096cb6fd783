/*
 * Carries one frontend log entry as raw, unparsed JSON.
 */
using System.Text.Json;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.FrontendLogger;

public class FrontendLogDto
{
    public required JsonElement JsonLog { get; set; }
}
