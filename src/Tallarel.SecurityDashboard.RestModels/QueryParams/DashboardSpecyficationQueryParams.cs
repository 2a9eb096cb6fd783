using Tallarel.Core.Domain.Model.Utils;
using Tallarel.SecurityDashboard.DomainModel.Filters.Dashboards;
using Tallarel.Core.Domain.Model.Rest;

namespace Tallarel.SecurityDashboard.RestModels.QueryParams
{
    /// <summary>
    /// Query parameters for specification request
    /// </summary>
    public class DashboardSpecyficationQueryParams : FlatPresenter<GetCollectionQueryParams<DashboardSpecification>>
    {
		/// <summary>
		/// Search in case-sensitive mode
		/// </summary>
		[FlatProperty("Filter.Search")]
        public bool CaseSensitive { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		[FlatProperty("Filter.Search.Fields")]
        public string Name { get; set; }

		/// <summary>
		/// Page size limit
		/// </summary>
		public int? Limit { get; set; }

		/// <summary>
		/// Page offset (starting form 0)
		/// </summary>
		public int Offset { get; set; }
    }
}
