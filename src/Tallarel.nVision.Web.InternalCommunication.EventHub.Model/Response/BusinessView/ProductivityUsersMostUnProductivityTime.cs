/*
 * Response wrapping per-user unproductive-time entries; Data carries [Required], so annotation
 * validation rejects a null list.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

public class ProductivityUsersMostUnProductivityTime : IResponse
{
    [Required]
    public List<ProductivityUsersMostUnProductivityTimeModel> Data { get; set; }
}
