/*
 * Contract for turning a REST-side model into a domain model.
 */
namespace Tallarel.BusinessView.RestModelConverters
{
    public interface IRestModelConverter<TRestModel, TDomainModel>
    {
        TDomainModel Convert(TRestModel restModel);
    }
}
