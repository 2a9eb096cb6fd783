namespace Tallarel.SecurityDashboard.RestModelConverters
{
    /// <summary>
    /// The SecurityDashboard converters' name for the shared IRestModelConverter: such a converter
    /// is also an nVision one, which the module's IConverterFacade resolves.
    /// </summary>
    public interface IRestModelConverter<TRestModel, TDomainModel> : Tallarel.nVision.Web.RestApi.Converters.IRestModelConverter<TRestModel, TDomainModel>
    {
    }
}
