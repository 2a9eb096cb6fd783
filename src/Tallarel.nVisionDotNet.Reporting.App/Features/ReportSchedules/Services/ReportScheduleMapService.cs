/*
 * Turns report schedule entities into DTOs. The Mapster map function copies the fields first. The
 * stored cron and JSON strings are then decoded into frequency, parameter and recipient objects,
 * and the full DTO also gets a favorite flag read from the database for the current caller.
 * Recipient user ids are resolved one at a time through the user repository, and ids whose user is
 * missing or deleted are left out.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Users.Repositories;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Mapster;
using MapsterMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;

public class ReportScheduleMapService(
    INVisionDbContext dbContext,
    CallContext callContext,
    IUserRepository userRepository,
    IMapper mapper,
    ILogger<ReportScheduleMapService> logger) : IReportScheduleMapService
{
    /// <summary>
    /// Both map functions are taken from the Mapster config once, when the service is built, so
    /// each map call runs the stored delegate directly.
    /// </summary>
    private readonly Func<ReportSchedule, ReportScheduleDto> _mapFunc = mapper.Config.GetMapFunction<ReportSchedule, ReportScheduleDto>();
    private readonly Func<Domain.Users.User, Contracts.Users.UserDto> _mapUserFunc = mapper.Config.GetMapFunction<Domain.Users.User, Contracts.Users.UserDto>();

    public async ValueTask<ReportScheduleDto> MapAsync(ReportSchedule reportSchedule, CancellationToken cancellationToken)
    {
        var reportScheduleDto = _mapFunc(reportSchedule);
        // Decoding has to follow the mapping, because it reads Cron, ParametersJson and
        // RecipientJson from the mapped DTO.
        await DeserializeJsonsAsync(reportScheduleDto, cancellationToken);

            // A favorite row must match the caller's user id and this schedule's template id and
            // id; with no such row the flag is false.
            reportScheduleDto.IsFavorite = await dbContext.FavoriteReports.AnyAsync(
                x => x.UserId == callContext.UserId &&
                     x.TemplateId == reportSchedule.TemplateId &&
                     x.ScheduleId == reportSchedule.Id,
                cancellationToken);

        return reportScheduleDto;
    }

    public async ValueTask DeserializeJsonsAsync(ReportScheduleDto reportScheduleDto, CancellationToken cancellationToken)
    {
        reportScheduleDto.Frequency = reportScheduleDto.Cron.ToReportFrequencyDto(logger);
        reportScheduleDto.Parameters = reportScheduleDto.ParametersJson.DeserializeParameter(logger);
        reportScheduleDto.Recipient = await DeserializeRecipientAsync(reportScheduleDto.RecipientJson, cancellationToken);
    }

    /// <summary>
    /// Variant for the simple DTO: it decodes frequency and recipient the same way but has no
    /// parameters to decode.
    /// </summary>
    public async ValueTask DeserializeJsonsAsync(ReportScheduleSimpleDto reportScheduleDto, CancellationToken cancellationToken)
    {
        reportScheduleDto.Frequency = reportScheduleDto.Cron.ToReportFrequencyDto(logger);
        reportScheduleDto.Recipient = await DeserializeRecipientAsync(reportScheduleDto.RecipientJson, cancellationToken);
    }

    public async ValueTask<ReportRecipientDto> DeserializeRecipientAsync(string recipientJson, CancellationToken cancellationToken)
    {
        var reportRecipient = recipientJson.DeserializeRecipient(logger);

        // When the recipient decodes to null, empty lists are returned instead of null, so callers
        // can iterate without a check.
        if (reportRecipient == null)
        {
            return new ReportRecipientDto
            {
                EmailAddresses = [],
                Users = []
            };
        }

        // Each id costs one awaited repository call, in order. For example, ids [3, 7, 9] with
        // user 7 deleted give two UserDtos, for 3 and 9.
        var users = new List<Contracts.Users.UserDto>(reportRecipient.Users.Count);
        foreach (var userId in reportRecipient.Users)
        {
            var userDto = await GetUserDto(userId, cancellationToken);
            if (userDto != null)
            {
                users.Add(userDto);
            }
        }

        return new ReportRecipientDto
        {
            EmailAddresses = reportRecipient?.EmailAddresses ?? [],
            Users = users
        };
    }

    private async ValueTask<Contracts.Users.UserDto?> GetUserDto(int userId, CancellationToken cancellationToken)
    {
        var user = await userRepository.GetByIdAsync(userId, cancellationToken);
        // A deleted user is treated the same as one that is not found.
        return user is null || user.Deleted ? null : _mapUserFunc(user);
    }
}
