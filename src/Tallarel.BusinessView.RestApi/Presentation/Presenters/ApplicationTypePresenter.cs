/*
 * Translates the domain application type into the REST contract's application type, where Website
 * and Application each map to the member of the same name.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using System;

using DomainModel = Tallarel.BusinessView.DomainModel;
using RestModel = Tallarel.BusinessView.RestModels.Resources.Applications;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters
{
    public class ApplicationTypePresenter : IPresenter<DomainModel.UnifiedApplicationType, RestModel.ApplicationType>
    {
        public RestModel.ApplicationType Present(UnifiedApplicationType presentable)
        {
            switch (presentable)
            {
                case DomainModel.UnifiedApplicationType.Website:
                    return RestModel.ApplicationType.Website;
                case DomainModel.UnifiedApplicationType.Application:
                    return RestModel.ApplicationType.Application;
                // Any other value, such as a later domain member or an integer cast to the enum,
                // throws NotSupportedException instead of picking a default.
                default:
                    throw new NotSupportedException($"Can't convert application type. Value {presentable} is not supported!");
            }
        }
    }
}
