/*
 * Timeout errors: the base appends "Timeout" to its first argument.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public abstract class TimeoutException : AException
	{
		protected TimeoutException(string typeName, ExceptionType exceptionType) : base((typeName + "Timeout"), exceptionType)
		{
		}
	}
	
	public sealed class TimeoutException<T> : TimeoutException
		where T : class
	{
		public TimeoutException(ExceptionType exceptionType = ExceptionType.Undefined) : base(typeof(T).Name, exceptionType)
		{ }

		/// <summary>
		/// The msg overload takes the same path, so "Sync" becomes "SyncTimeout" rather than
		/// staying as given.
		/// </summary>
		public TimeoutException(string msg, ExceptionType exceptionType = ExceptionType.Undefined) : base(msg, exceptionType)
		{
		}
	}
}
