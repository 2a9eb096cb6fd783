/*
 * Two values naming a file format: Base64 or Binary.
 */
namespace Tallarel.Helpdesk.RestApi.Models
{
	public enum FileFormat
	{
		Base64,
		Binary
	}
}
