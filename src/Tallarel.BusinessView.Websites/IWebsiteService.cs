using Tallarel.BusinessView.DomainModel.AppIcons;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.BusinessView.RestModels.Application;
using Tallarel.BusinessView.RestModels.Website;

namespace Tallarel.BusinessView.Websites
{
    public interface IWebsiteService
    {
        Website Get(int id);

        ApplicationIcon GetIcon(int websiteId);

        void Update(WebsiteUpdate updateModel);

        /// <summary>
        /// Updates the websites of a mixed list; the applications in it are left to the application service.
        /// </summary>
        void UpdateMany(PutUpdateApplicationsModel updateModel);
    }
}
