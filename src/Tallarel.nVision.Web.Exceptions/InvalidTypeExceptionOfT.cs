/*
 * Keeps the caller's text and returns it from Message, so Message no longer shows the base
 * "NameInvalidType" text.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public class InvalidTypeException<T> : InvalidTypeException
		where T : class
	{
		private readonly string _message;
		public InvalidTypeException(string message) : base(typeof(T).Name)
		{
			_message = message;
		}
		public override string Message
		{
			get { return _message; }
		}
		
		public override string ToString()
		{
			return _message + ": " + base.ToString();
		}
	}
}
