/*
 * Carries the program mode a policy demands, which ProgramModeAuthorizationHandler compares
 * against the current application mode.
 */
using Tallarel.nVisionDotNet.Common.App.Context;
using Microsoft.AspNetCore.Authorization;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization;

public class ProgramModeAuthorizationRequirement : IAuthorizationRequirement
{
    public ProgramModeAuthorizationRequirement(ProgramMode programMode)
    {
        ProgramMode = programMode;
    }

    public ProgramMode ProgramMode { get; }
}
