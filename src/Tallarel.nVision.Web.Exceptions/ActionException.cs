/*
 * Records a failed action together with the argument it ran on.
 */
using System;

namespace Tallarel.nVision.Web.Exceptions
{
	public class ActionException : AException
	{
		public string Argument { get; private set; }

		public ActionException(string message, Exception exception, string argument,
			ExceptionType exceptionType = ExceptionType.Undefined)
			: base(message, exception, exceptionType)
		{
			Argument = argument;
		}

		public override string ToString()
		{
			// AException.ToString repeats the code, so the output reads like "Undefined(x):
			// Undefined: ...".
			return $"{ExceptionType}({Argument}): {base.ToString()}";
		}
	}
}
