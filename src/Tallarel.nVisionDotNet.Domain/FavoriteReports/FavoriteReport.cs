/*
 * Records that a user marked a report template as a favorite, optionally together with a specific
 * schedule of it. It publishes no events, and because its constructor is private, Create is its
 * only public factory.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using MassTransit;

namespace Tallarel.nVisionDotNet.Domain.FavoriteReports;

public class FavoriteReport : Entity<Guid>, IHasCreationDate
{
	public int UserId { get; private set; }
	public Guid TemplateId { get; private set; }
	public Guid? ScheduleId { get; private set; }
	public DateTime CreationDate { get; private set; }

	public ReportTemplate Template { get; private set; } = null!;
	public ReportSchedule? Schedule { get; private set; }

	private FavoriteReport()
	{
	}

	/// <summary>
	/// Rejects a user id of zero or below. The template and schedule ids are taken unchecked, and
	/// the navigation properties are not set here.
	/// </summary>
	public static FavoriteReport Create(int userId, Guid templateId, Guid? scheduleId)
	{
		ArgumentOutOfRangeException.ThrowIfNegativeOrZero(userId);

		return new FavoriteReport
		{
			Id = NewId.NextGuid(),
			UserId = userId,
			TemplateId = templateId,
			ScheduleId = scheduleId,
			CreationDate = DateTime.UtcNow
		};
	}
}
