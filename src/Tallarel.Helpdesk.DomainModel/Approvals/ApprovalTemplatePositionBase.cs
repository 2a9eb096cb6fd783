/*
 * Abstract base for approval template positions, holding an order number, an optional assigned
 * user and a nullable empty-user type.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Approvals
{
    public abstract class ApprovalTemplatePositionBase
    {
        public int Order { get; set; }

        public PositionEmptyUserTypeEnum? EmptyUserType { get; set; }

        public virtual User User { get; set; }
    }
}
