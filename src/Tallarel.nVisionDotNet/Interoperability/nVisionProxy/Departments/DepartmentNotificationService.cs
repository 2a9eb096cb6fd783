/*
 * Turns a department-changed notification into a RefreshDepartmentCommand carrying the department
 * id. It hands that command to the scheduler registered under the "Interoperability" key.
 */
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Departments.Commands;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Departments;

public class DepartmentNotificationService(
    [FromKeyedServices("Interoperability")] IPersistingCommandScheduler persistingCommandScheduler) : IDepartmentNotificationService
{
    private IPersistingCommandScheduler persistingCommandScheduler = persistingCommandScheduler;

    /// <summary>
    /// Only DepartmentId is copied from the argument, and the returned task finishes when
    /// ScheduleAsync does.
    /// </summary>
    public async Task NotifyDepartmentChanged(DepartmentNotificationArgument argument)
    {
        await persistingCommandScheduler.ScheduleAsync(new RefreshDepartmentCommand()
        {
            DepartmentId = argument.DepartmentId
        });
    }
}
