/*
 * Missing-entity errors: the generic form names the type and optionally the id, while the
 * non-generic form carries an empty message.
 */
namespace Tallarel.nVision.Web.Exceptions
{
	public sealed class NotFoundException<T> : NotFoundExceptions
		where T : class
	{
		public object EntityId { get; private set; }

		public NotFoundException(ExceptionType exceptionType = ExceptionType.Undefined) : base(typeof(T), exceptionType)
		{ }

		/// <summary>
		/// NotFoundException&lt;string&gt;(7) gives the message "String '7' not found"; EntityId
		/// keeps the raw id.
		/// </summary>
		public NotFoundException(object entityId, ExceptionType exceptionType = ExceptionType.Undefined) : base($"{typeof(T).Name} '{entityId}' not found", exceptionType)
		{
			EntityId = entityId;
		}
	}
    public sealed class NotFoundException : NotFoundExceptions
    {
        public NotFoundException() : base(string.Empty, ExceptionType.Undefined) {
        }        
    }
}
