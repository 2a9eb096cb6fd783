/*
 * Translates a domain productivity level into the REST productivity level, where Productive,
 * Neutral and UnProductive each map to the member of the same name.
 */
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.RestModels.Resources.Applications;
using System;

using DomainModel = Tallarel.BusinessView.DomainModel;
using RestModel = Tallarel.BusinessView.RestModels.Resources.Applications;

namespace Tallarel.BusinessView.RestApi.Presentation.Presenters
{
    public class ProductivityLevelPresenter : IPresenter<DomainModel.ProductivityLevel, RestModel.ProductivityLevel>
    {
        public RestModel.ProductivityLevel Present(DomainModel.ProductivityLevel presentable)
        {
            switch (presentable)
            {
                case DomainModel.ProductivityLevel.Productive:
                    return RestModel.ProductivityLevel.Productive;
                case DomainModel.ProductivityLevel.Neutral:
                    return RestModel.ProductivityLevel.Neutral;
                case DomainModel.ProductivityLevel.UnProductive:
                    return RestModel.ProductivityLevel.UnProductive;
                // Any value outside those three, for example a newly added domain member or an
                // arbitrary integer cast to the enum, throws NotSupportedException, so no unmapped
                // level silently reaches a response.
                default:
                    throw new NotSupportedException($"Can't convert productivity level. Value {presentable} is not supported!");
            }
        }
    }
}
