/*
 * Maps each legacy attachment GUID to the GUID of the ticket comment it belongs to, so the
 * attachment service can link each imported file to its comment.
 */
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.InitialMigration.ModelMappings
{
    public class AttachmentMappings
    {
        private Dictionary<Guid, Guid> _mappings = new Dictionary<Guid, Guid>();
        
        public void AddMapping(Guid attachmentGuid, Guid ticketCommentGuid)
        {
            // Dictionary.Add throws ArgumentException if the same attachment GUID is added twice.
            _mappings.Add(attachmentGuid, ticketCommentGuid);
        }

        public Guid GetTicketComment(Guid attachmentGuid)
        {
            if (_mappings.ContainsKey(attachmentGuid))
            {
                return _mappings[attachmentGuid];
            }

            // Reached when no mapping exists. The attachment import then fails before anything is
            // written for that file.
            throw new ArgumentException("Failed to map the attachment to the new ticket comment");
        }
    }
}
