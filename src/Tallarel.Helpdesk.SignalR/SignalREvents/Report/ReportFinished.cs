/*
 * Report completion notice routed by CheckSum, so clients subscribe per checksum; a null CheckSum
 * leaves only the EventType text, because interpolating null adds nothing.
 */
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Report
{
	public class ReportFinished : ASignalREvent
	{
		public readonly string CheckSum;
		public readonly string ReportStatus;

		public ReportFinished(Origin origin, string checkSum, string reportStatus)
		{
			Origin = origin;
			CheckSum = checkSum;
			ReportStatus = reportStatus;
		}

		public override EventType EventType => EventType.ReportFinished;

		public override string SubscriptionGroupName => $"{EventType}{CheckSum}";
	}
}
