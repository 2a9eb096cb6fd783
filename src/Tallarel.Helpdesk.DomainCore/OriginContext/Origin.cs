/*
 * Records what produced something as an OriginType plus at most one identifier, and renders that
 * identifier as text through ValueToString.
 */
using System;

namespace Tallarel.Helpdesk.DomainCore.OriginContext
{
    public class Origin
    {
        /// <summary>
        /// Type is fixed at construction, while the identifier properties stay settable, so
        /// ValueToString depends on the property matching Type having been set.
        /// </summary>
        public OriginType Type { get; private set; }

        public int? UserId { get; set; }

        public Guid? AutomationRunId { get; set; }

        public Guid? TicketAssignmentId { get; set; }

        public Origin(OriginType type)
        {
            Type = type;
        }

        public string ValueToString()
        {
            switch (Type)
            {
                case OriginType.User:
                    // Reading Value throws InvalidOperationException when UserId is null, for
                    // example when Type is User and no id was set.
                    return UserId.Value.ToString();
                case OriginType.Automation:
                    return AutomationRunId.Value.ToString();
                case OriginType.TicketAssignment:
                    return TicketAssignmentId.Value.ToString();
                case OriginType.NVision:
                    // No identifier is stored for NVision or a job, so the enum name is returned.
                    return OriginType.NVision.ToString();
                case OriginType.Job:
                    return OriginType.Job.ToString();
                default:
                    // Reached for any OriginType value not handled above, such as an integer cast
                    // to the enum.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
