namespace Tallarel.SecurityDashboard.RestApi.Serialization
{
    /// <summary>
    /// Converts a sorting string to an ordered model (e.g. OrderByModel or OrderByModel[]).
    /// </summary>
    public interface IOrderingConverter
    {
        /// <summary>
        /// Converts a sorting string to an ordered model
        /// </summary>
        /// <param name="sortingString">The sorting string (e.g. "+name,-id")</param>
        /// <returns>An ordered model</returns>
        /// <exception cref="Tallarel.nVision.Web.Exceptions.BadRequestException" />
        object Convert(string sortingString);
    }
}
