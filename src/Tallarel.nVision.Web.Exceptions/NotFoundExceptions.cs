/*
 * Base for missing-entity errors; the Type overload builds messages like "StringNotFound" from the
 * type's simple name.
 */
using System;

namespace Tallarel.nVision.Web.Exceptions
{
	public abstract class NotFoundExceptions : AException
	{
		protected NotFoundExceptions(string msg, ExceptionType exceptionType = ExceptionType.Undefined)
			: base(msg, exceptionType)
		{ }

		protected NotFoundExceptions(Type t, ExceptionType exceptionType = ExceptionType.Undefined) : base(t.Name + "NotFound", exceptionType)
		{ }
	}
}
