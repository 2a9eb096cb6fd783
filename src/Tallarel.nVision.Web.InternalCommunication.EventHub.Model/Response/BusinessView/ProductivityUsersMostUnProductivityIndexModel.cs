/*
 * Distinct subtype of the shared productivity entry, adding no members of its own.
 */
namespace Tallarel.nVision.Web.InternalCommunication.EventHub.Model.Response.BusinessView;

public class ProductivityUsersMostUnProductivityIndexModel : ProductivityUsersProductivityIndexModel
{
}
