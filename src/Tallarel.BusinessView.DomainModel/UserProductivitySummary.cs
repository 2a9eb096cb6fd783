/*
 * A productivity summary extended with the simple user view it describes.
 */
namespace Tallarel.BusinessView.DomainModel
{
    using Tallarel.BusinessView.DomainModel.DTO.Users;
    using Tallarel.BusinessView.DomainModel.Productivity;

    public class UserProductivitySummary : ProductivitySummary
    {
        public SimpleUser User { get; set; }
    }
}
