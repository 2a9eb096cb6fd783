/*
 * Validates the two settings groups that drive command pulling and dispatching. The top validator
 * rejects a missing group and hands each present group to its own child validator, which checks a
 * lower bound on every value. Intervals, sizes and limits must be positive, while the startup
 * delay, retry delay and retry count may be zero.
 */
using FluentValidation;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;

public class CommandDispatchingSettingsValidator : AbstractValidator<CommandDispatchingSettings>
{
    public CommandDispatchingSettingsValidator()
    {
        // NotNull stays in front because a child validator attached with SetValidator is not run
        // for a null property, so a missing section would otherwise pass.
        RuleFor(settings => settings.CommandManagerSettings)
            .NotNull()
            .SetValidator(new CommandManagerSettingsValidator())
            .WithMessage("Invalid command manager settings.");

        RuleFor(settings => settings.DispatchingSettings)
            .NotNull()
            .SetValidator(new DispatchingSettingsValidator())
            .WithMessage("Invalid dispatching settings.");
    }
}

public class CommandManagerSettingsValidator : AbstractValidator<CommandManagerSettings>
{
    public CommandManagerSettingsValidator()
    {
        RuleFor(settings => settings.PullInterval)
            .GreaterThan(TimeSpan.Zero)
            .WithMessage("Pull interval must be greater than zero.");

        RuleFor(settings => settings.BackoffPullDelay)
            .GreaterThan(TimeSpan.Zero)
            .WithMessage("Backoff pull delay must be greater than zero.");

        // Zero is accepted for this delay, unlike the intervals above it.
        RuleFor(settings => settings.StartupPullDelay)
            .GreaterThanOrEqualTo(TimeSpan.Zero)
            .WithMessage("Startup pull delay must be greater than or equal to zero.");

        // The floor is a fixed 10 seconds rather than zero: the default of 60 seconds passes,
        // while 5 seconds would fail.
        RuleFor(settings => settings.CommandReservationTime)
            .GreaterThanOrEqualTo(TimeSpan.FromSeconds(10))
            .WithMessage("Command reservation time must be greater than or equal to 10 seconds.");

        RuleFor(settings => settings.ReenqueueStaleCommandsInterval)
            .GreaterThan(TimeSpan.Zero)
            .WithMessage("Reenqueue stale commands interval must be greater than zero.");

        RuleFor(settings => settings.GracefulShutdownTimeout)
            .GreaterThan(TimeSpan.Zero)
            .WithMessage("Graceful shutdown timeout must be greater than zero.");

        RuleFor(settings => settings.PerPartitionLimit)
            .GreaterThan(0)
            .WithMessage("Per partition limit must be greater than zero.");

        RuleFor(settings => settings.PullBatchSize)
            .GreaterThan(0)
            .WithMessage("Pull batch size must be greater than zero.");

        RuleFor(settings => settings.PullThreshold)
            .GreaterThan(0)
            .WithMessage("Pull threshold must be greater than zero.");

        RuleFor(settings => settings.MaxBufferSize)
            .GreaterThan(0)
            .WithMessage("Max buffer size must be greater than zero.");
    }
}

public class DispatchingSettingsValidator : AbstractValidator<DispatchingSettings>
{
    public DispatchingSettingsValidator()
    {
        RuleFor(settings => settings.MaxDegreeOfParallelism)
            .GreaterThan(0)
            .WithMessage("Max degree of parallelism must be greater than zero.");

        // Zero is valid because CommandProcessor loops MaxRetryCount + 1 times, so 0 gives one
        // attempt and the default of 3 gives four.
        RuleFor(settings => settings.MaxRetryCount)
            .GreaterThanOrEqualTo(0)
            .WithMessage("Max retry count must be greater than or equal to zero.");

        RuleFor(settings => settings.RetryDelay)
            .GreaterThanOrEqualTo(TimeSpan.Zero)
            .WithMessage("Retry delay must be greater than or equal to zero.");

        // CommandTimeout arms the per-attempt cancellation in CommandTask.SetTimeout.
        // GracefulCommandTimeout is how long that cancellation's callback then waits for an
        // outcome to be reported. Both must be positive.
        RuleFor(settings => settings.CommandTimeout)
            .GreaterThan(TimeSpan.Zero)
            .WithMessage("Command timeout must be greater than zero.");

        RuleFor(settings => settings.GracefulCommandTimeout)
            .GreaterThan(TimeSpan.Zero)
            .WithMessage("Graceful command timeout must be greater than zero.");
    }
}
