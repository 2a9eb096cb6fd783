/*
 * Sets the shared origin context to a new Origin of type UserMerging, so code that reads that
 * context after the call sees a merge origin; each call replaces the previous origin.
 */
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Users.Merging
{
    public class MergingContextProvider
    {
        private readonly IOriginContext _originContext;

        public MergingContextProvider(IOriginContext originContext)
        {
            _originContext = originContext;
        }

        public void SetOriginContext()
        {
            _originContext.Origin = new Origin(OriginType.UserMerging);
        }
    }
}
