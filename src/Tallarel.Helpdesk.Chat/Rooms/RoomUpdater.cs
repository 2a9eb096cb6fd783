/*
 * Carries the changes requested for one room, keyed by the Id that is fixed in the constructor.
 * Manager and Title are held as PropertyUpdater values, while membership changes are two separate
 * collections of integer member ids to add and to remove. The class holds no logic of its own.
 */
using System;
using System.Collections.Generic;
using Tallarel.HelpDesk.Domain;
using Users = Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.HelpDesk.Domain.Chat.Messages;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Vision.Web.PropertyUpdater;
namespace Tallarel.Helpdesk.Chat.Rooms
{
	public class RoomUpdater : IEntityUpdater<Guid, Room>
	{
		public RoomUpdater(Guid id)
		{
			this.Id = id;
		}

		public Guid Id { get; private set; }
		public Tallarel.Vision.Web.PropertyUpdater.PropertyUpdater<int> Manager { get; set; }
		public IEnumerable<int> MembersToAdd { get; set; }
		public IEnumerable<int> MembersToRemove { get; set; }
		public Tallarel.Vision.Web.PropertyUpdater.PropertyUpdater<string> Title { get; set; }
	}
}
