/*
 * Abstract base for the actions an automation performs. It carries optional payload fields that a
 * subclass may use: comment subject, category, priority, related device, attachments, articles,
 * subject extension, content and email subject. Each subclass reports its kind through Type and
 * defines its own value equality.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.Files;

namespace Tallarel.Helpdesk.DomainModel.Automations
{
	public abstract class AutomationAction : IEntity<Guid>, IEquatable<AutomationAction>, IActionType<TicketActionType>
	{
		protected AutomationAction()
		{
			Id = Guid.NewGuid();
			Deleted = false;
		}

		/// <summary>
		/// Back-reference to the owning automation, which only subclasses can set.
		/// </summary>
		public virtual Automation Automation { get; protected set; }

		public bool Deleted { get; internal set; }

		public Guid Id { get; private set; }
		public string CommentSubject { get; set; }
		public virtual Category Category { get; set; } 
		public virtual Priority Priority { get; set; }
		public virtual Device RelatedDevice { get; set; }
		public virtual ICollection<File> Attachments { get; set; } 
		public virtual ICollection<Article> Articles { get; set; } 
		public string ExtendSubject { get; set; } 
		public string Content { get; set; }
		public string EmailSubject { get; set; }

		/// <summary>
		/// Object equality goes to the abstract typed overload, so null or any argument that is not
		/// an AutomationAction compares unequal.
		/// </summary>
		public override bool Equals(object obj) => obj is AutomationAction other && Equals(other);

		public abstract TicketActionType Type { get; }

		public abstract bool Equals(AutomationAction other);
	}
}
