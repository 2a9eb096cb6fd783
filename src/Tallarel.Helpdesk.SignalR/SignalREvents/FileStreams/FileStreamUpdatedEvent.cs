/*
 * File stream state change sent to the receiver's group, named by the EventType text plus
 * ReceiverId; FileStreamId and the free-text State travel in the JSON payload.
 */
using System;
using Tallarel.Helpdesk.DomainModel.DomainEvents;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.FileStreams
{
	public class FileStreamUpdatedEvent : ASignalREvent
	{
		public readonly Guid FileStreamId;
		public readonly int ReceiverId;
		public readonly string State;

		public FileStreamUpdatedEvent(OriginSnapshot origin, int receiverId, Guid fileStreamId, string state)
		{
			Origin = origin;
			ReceiverId = receiverId;
			FileStreamId = fileStreamId;
			State = state;
		}

		public override EventType EventType => EventType.FileStreamUpdated;

		public override string SubscriptionGroupName => $"{EventType}{ReceiverId}";
	}
}
