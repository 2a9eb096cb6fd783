/*
 * Abstract base that fixes ExceptionType.WidgetData for every widget-data error, so subclasses
 * pass only a message and an optional inner exception.
 */
using System;

namespace Tallarel.nVision.Web.Exceptions
{
	public abstract class WidgetDataException : AException
	{
		protected WidgetDataException(string message, Exception exception) : base(message, exception, ExceptionType.WidgetData)
		{			
		}

		protected WidgetDataException(string message) : base(message, ExceptionType.WidgetData)
		{
			
		}

		protected WidgetDataException() : base(ExceptionType.WidgetData)
		{
			
		}
	}
}
