/*
 * Evaluates ProgramModeAuthorizationRequirement by comparing the required mode with the mode held
 * by the injected ApplicationContext, without looking at the user's claims.
 */
using Tallarel.nVisionDotNet.Common.App.Context;
using Microsoft.AspNetCore.Authorization;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization;

public class ProgramModeAuthorizationHandler : AuthorizationHandler<ProgramModeAuthorizationRequirement>
{
    private readonly ApplicationContext _applicationContext;

    public ProgramModeAuthorizationHandler(ApplicationContext applicationContext)
    {
        _applicationContext = applicationContext;
    }

    protected override async Task HandleRequirementAsync(
        AuthorizationHandlerContext context,
        ProgramModeAuthorizationRequirement requirement)
    {
        // On a mismatch the handler neither succeeds nor fails, so the requirement stays unmet and
        // the policy denies unless another handler succeeds it.
        if (_applicationContext.ProgramMode == requirement.ProgramMode)
        {
            context.Succeed(requirement);
        }

        await Task.CompletedTask;
    }
}
