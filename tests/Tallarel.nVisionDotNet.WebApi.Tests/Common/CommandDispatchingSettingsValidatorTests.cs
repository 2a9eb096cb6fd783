/*
 * Checks that default CommandDispatchingSettings pass validation and that a nine-second
 * reservation time together with zero parallelism yields exactly two errors.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;
using Xunit;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Common;

public class CommandDispatchingSettingsValidatorTests
{
    [Fact]
    public void DefaultsPassAndAReservationUnderTenSecondsOrZeroParallelismFails()
    {
        var validator = new CommandDispatchingSettingsValidator();
        // A fresh settings object must pass, so any later errors come from the two values changed
        // below.
        Assert.True(validator.Validate(new CommandDispatchingSettings()).IsValid);

        var settings = new CommandDispatchingSettings();
        settings.CommandManagerSettings.CommandReservationTime = TimeSpan.FromSeconds(9);
        settings.DispatchingSettings.MaxDegreeOfParallelism = 0;
        var result = validator.Validate(settings);

        // Only the error count is checked, not which property each error names.
        Assert.Equal(2, result.Errors.Count);
    }
}
