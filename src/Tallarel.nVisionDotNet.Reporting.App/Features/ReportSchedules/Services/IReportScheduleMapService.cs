using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services
{
    /// <summary>
    /// Converts report schedules into DTOs and turns their JSON-stored fields into objects.
    /// </summary>
    public interface IReportScheduleMapService
    {
        /// <summary>
        /// Maps the <see cref="ReportSchedule"/> to the <see cref="ReportScheduleDto"/>.
        /// </summary>
        /// <param name="reportSchedule"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        ValueTask<ReportScheduleDto> MapAsync(ReportSchedule reportSchedule, CancellationToken cancellationToken);

        /// <summary>
        /// Deserializes the strings from json to the objects.
        /// </summary>
        /// <param name="reportScheduleDto"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        ValueTask DeserializeJsonsAsync(ReportScheduleDto reportScheduleDto, CancellationToken cancellationToken);

        /// <summary>
        /// Deserializes the strings from json to the objects.
        /// </summary>
        /// <param name="reportScheduleDto"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        ValueTask DeserializeJsonsAsync(ReportScheduleSimpleDto reportScheduleDto, CancellationToken cancellationToken);

        /// <summary>
        /// Deserializes the recipient from json.
        /// </summary>
        /// <param name="recipientJson"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        ValueTask<ReportRecipientDto> DeserializeRecipientAsync(string recipientJson, CancellationToken cancellationToken);
    }
}
