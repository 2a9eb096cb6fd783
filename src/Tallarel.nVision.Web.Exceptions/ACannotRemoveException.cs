/*
 * Base for errors where removal is blocked: subclasses fill LockObjects and implement Present,
 * whose result ErrorRestModel copies into its own LockObjects property.
 */
using System.Collections;
using Tallarel.nVision.Web.Exceptions.RestModel;

namespace Tallarel.nVision.Web.Exceptions
{
	public abstract class ACannotRemoveException : AException
	{
		public IEnumerable LockObjects { get; protected set; }
		public abstract object Present();

		protected ACannotRemoveException(ExceptionType exceptionType)
			: base(exceptionType)
		{
				
		}
	}
}
