/*
 * Typed removal error that keeps the blocking objects and a delegate to project each one for
 * output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.Exceptions.RestModel;

namespace Tallarel.nVision.Web.Exceptions
{
	public class CannotRemoveException<T> : ACannotRemoveException
	{
		private readonly Func<T, object> _present;

		public CannotRemoveException(IEnumerable<T> lockObjects, Func<T, object> present, ExceptionType exceptionType = ExceptionType.Undefined)
			: base(exceptionType)
		{
			_present = present;
			LockObjects = lockObjects;
		}		

		public override object Present()
		{
			// Casts the stored non-generic sequence back to T and projects each item, so three
			// locks give a three-element object array.
			return LockObjects.Cast<T>().Select(_present).ToArray();
		}
	}
}
