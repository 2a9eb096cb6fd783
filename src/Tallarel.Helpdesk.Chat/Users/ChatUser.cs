/*
 * Chat user entity keyed by the user's id, holding an online or offline status and the time of its
 * last update.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.Chat.Users
{
    public class ChatUser : IEntity<int>
    {        
        public int Id { get; set; }

        public Status Status { get; set; }

        public DateTime LastUpdated { get; set; }


        /// <summary>
        /// Chains to the parameterless constructor first, so LastUpdated stays at the current UTC
        /// time unless a value is passed.
        /// </summary>
        public ChatUser(int userId, Status status, DateTime? lastUpdated = null) : this()
        {
            Id = userId;
            Status = status;
            if (lastUpdated != null)
            {
                LastUpdated = lastUpdated.Value;
            }            
        }

        public ChatUser()
        {
            LastUpdated = DateTime.UtcNow;
        }

        /// <summary>
        /// Returns only the status name, such as "Online", not the id.
        /// </summary>
        public override string ToString()
        {
            return Status.ToString();
        }
    }    
}
