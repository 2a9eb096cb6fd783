using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Core.Domain.Model.Utils;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.SecurityDashboard.DomainModel.Filters.Devices;
using Tallarel.SecurityDashboard.DomainModel.Ordering.Devices;

namespace Tallarel.SecurityDashboard.RestModels.QueryParams
{
	/// <summary>
	/// Specification request query parameters
	/// </summary>
	public class DeviceOnMapSpecyficationQueryParams : FlatPresenter<GetCollectionQueryParams<DeviceOnMapSpecification, DeviceOrdering>>
    {
		/// <summary>
		/// Order criterium for display name
		/// </summary>
		[FlatProperty("Order", DestinationName = "DisplayName")]
		public OrderDirection OrderDisplayName { get; set; }


		/// <summary>
		/// Filter by parent map Id
		/// </summary>
		[FlatProperty("Filter")]
		public int? MapId { get; set; }

		/// <summary>
		/// Search in case-sensitive mode
		/// </summary>
		[FlatProperty("Filter.Search")]
		public bool CaseSensitive { get; set; }

		/// <summary>
		/// Display name
		/// </summary>
		[FlatProperty("Filter.Search.Fields")]
		public string DisplayName { get; set; }

		/// <summary>
		/// Importance
		/// </summary>
		[FlatProperty("Filter.Search.Fields")]
		public string Importance { get; set; }

		/// <summary>
		/// IP address
		/// </summary>
		[FlatProperty("Filter.Search.Fields")]
		public string IpAddress { get; set; }

		/// <summary>
		/// Device Type
		/// </summary>
		[FlatProperty("Filter.Search.Fields")]
		public string Type { get; set; }

		/// <summary>
		/// Page size limit
		/// </summary>
		public int? Limit { get; set; }

		/// <summary>
		/// Page offset (starting from 0)
		/// </summary>
		public int Offset { get; set; }
	}
}
