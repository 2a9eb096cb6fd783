/*
 * Identifies the running process by machine name, process id, a fresh random instance id, and a
 * program mode that is fixed to NVision.
 */
namespace Tallarel.nVisionDotNet.Common.App.Context;

public record ApplicationContext(
    string MachineName,
    int ProcessId,
    Guid InstanceId,
    ProgramMode ProgramMode)
{
    public static ApplicationContext CreateNew() => new(Environment.MachineName, Environment.ProcessId, Guid.NewGuid(),
        GetProgramMode());

    private static ProgramMode GetProgramMode() => ProgramMode.NVision;
}
