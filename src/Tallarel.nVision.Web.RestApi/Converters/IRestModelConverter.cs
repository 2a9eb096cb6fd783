namespace Tallarel.nVision.Web.RestApi.Converters
{
    /// <summary>
    /// Turns a REST model received from a client into its domain model.
    /// </summary>
    public interface IRestModelConverter<TRestModel, TDomainModel>
    {
        TDomainModel Convert(TRestModel restModel);
    }

    /// <summary>
    /// Turns an update model into its domain model, with the key of the updated entity beside it.
    /// </summary>
    public interface IRestUpdateModelConverter<TRestModel, TDomainModel, TPKey>
    {
        TDomainModel Convert(TPKey pkey, TRestModel restModel);
    }
}
