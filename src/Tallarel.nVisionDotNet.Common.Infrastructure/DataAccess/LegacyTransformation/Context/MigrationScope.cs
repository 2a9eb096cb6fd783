/*
 * Sets both migration context values for the length of a using block and clears them again on
 * dispose; construction throws when a legacy schema state is already set in this flow.
 */
using Tallarel.nVisionDotNet.Common.App.Context;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.LegacyTransformation.Context;

internal sealed class MigrationScope : IDisposable
{
    public MigrationScope(LegacySchemaState legacySchemaState, ProgramMode programMode)
    {
        if (MigrationContext.CurrentLegacySchemaState is not null || MigrationContext.CurrentLegacySchemaState is not null)
            throw new NotSupportedException("Cannot nest migration scopes.");

        MigrationContext.CurrentLegacySchemaState = legacySchemaState;
        MigrationContext.CurrentProgramMode = programMode;
    }

    public void Dispose()
    {
        // Both values go back to null, so a later scope in the same flow can be created.
        MigrationContext.CurrentLegacySchemaState = null;
        MigrationContext.CurrentProgramMode = null;
    }
}
