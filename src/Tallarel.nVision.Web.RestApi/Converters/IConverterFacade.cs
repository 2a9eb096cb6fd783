namespace Tallarel.nVision.Web.RestApi.Converters
{
    /// <summary>
    /// Converts through the IRestModelConverter registered for the pair of types.
    /// </summary>
    public interface IConverterFacade
    {
        TDomainModel Convert<TRestModel, TDomainModel>(TRestModel convertable);
    }

    /// <summary>
    /// Converts through the IRestUpdateModelConverter registered for the three types.
    /// </summary>
    public interface IUpdateConverterFacade
    {
        TDomainModel Convert<TRestModel, TDomainModel, TPKey>(TPKey pkey, TRestModel convertible);
    }
}
