/*
 * Contract for turning one incoming REST model into its domain model.
 */
namespace Tallarel.Helpdesk.RestModelConverters
{
    public interface IRestModelConverter<TRestModel, TDomainModel>
    {
        TDomainModel Convert(TRestModel restModel);
    }
}
