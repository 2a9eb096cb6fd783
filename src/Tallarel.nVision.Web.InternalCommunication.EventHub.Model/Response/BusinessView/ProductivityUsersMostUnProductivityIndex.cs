/*
 * Response wrapping per-user unproductivity entries; Data carries [Required], so annotation
 * validation rejects a null list.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

public class ProductivityUsersMostUnProductivityIndex : IResponse
{
    [Required]
    public List<ProductivityUsersMostUnProductivityIndexModel> Data { get; set; }
}
