/*
 * Holds the legacy schema state and program mode for the current async flow, so code running later
 * in that flow can read them without being passed them; only this assembly can set them.
 */
using Tallarel.nVisionDotNet.Common.App.Context;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation.Context;

public class MigrationContext
{
    /// <summary>
    /// AsyncLocal gives each async flow its own value, which flows into calls and tasks started
    /// after it is set.
    /// </summary>
    private static readonly AsyncLocal<LegacySchemaState?> LegacySchemaStateAsyncLocal = new();
    private static readonly AsyncLocal<ProgramMode?> ProgramModeAsyncLocal = new();
    public static LegacySchemaState? CurrentLegacySchemaState { get => LegacySchemaStateAsyncLocal.Value; internal set => LegacySchemaStateAsyncLocal.Value = value; }
    public static ProgramMode? CurrentProgramMode { get => ProgramModeAsyncLocal.Value; internal set => ProgramModeAsyncLocal.Value = value; }
}
