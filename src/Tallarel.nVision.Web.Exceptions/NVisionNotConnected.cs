/*
 * Error with a fixed connection message, always typed Undefined.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class NVisionNotConnected : NVisionException
	{
		public NVisionNotConnected() : base("Tallarel nVision is not connected to Tallarel nVision Web", ExceptionType.Undefined) 
		{ }
	}
}
