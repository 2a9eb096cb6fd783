using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Approvals
{
    public abstract class ApprovalTemplatePositionBase
    {
        public int Order { get; set; }

        /// <summary>
        /// Nullable, so a position may carry no rule for a missing user.
        /// </summary>
        public PositionEmptyUserTypeEnum? EmptyUserType { get; set; }

        public virtual User User { get; set; }
    }
}
