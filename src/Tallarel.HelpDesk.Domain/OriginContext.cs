/*
 * Origin context for the help desk user type. SetJob and SetNVision each replace the current
 * origin with a new one of the Job or NVision type.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.HelpDesk.Domain;

public class OriginContext : OriginContext<Origin, User>, IOriginContext
{
    public override void SetJob()
    {
        Origin = new Origin(OriginType.Job);
    }

    public override void SetNVision()
    {
        Origin = new Origin(OriginType.NVision);
    }
}
