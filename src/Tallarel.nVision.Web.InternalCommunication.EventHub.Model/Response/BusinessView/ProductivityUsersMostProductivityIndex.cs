/*
 * Response wrapping per-user productivity entries; Data carries [Required], so annotation
 * validation rejects a null list.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

public class ProductivityUsersMostProductivityIndex : IResponse
{
    [Required]
    public List<ProductivityUsersMostProductivityIndexModel> Data { get; set; }
}
