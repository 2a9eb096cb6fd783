/*
 * Error model that adds the exception's stack trace to the base fields.
 */
using System;

namespace Tallarel.nVision.Web.Exceptions.RestModel
{
	public class ErrorDevRestModel : ErrorRestModel
	{
		public string StackTrace { get; set; }

		public ErrorDevRestModel(Exception exception) : base(exception)
		{
			StackTrace = exception.StackTrace;
		}
		
		/// <summary>
		/// Separate overload so that lock objects also reach the base model.
		/// </summary>
		public ErrorDevRestModel(ACannotRemoveException exception) : base(exception)
		{
			StackTrace = exception.StackTrace;
		}
	}
}
