/*
 * Serializable description of an exception: its type name, message, source, optional lock objects
 * and a tree of inner errors. The overload chosen by the argument's compile-time type decides how
 * children are gathered. Plain exceptions follow AggregateException.InnerExceptions or
 * InnerException. AggregateActionException lists its action errors, and ACannotRemoveException
 * adds the output of Present.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVision.Web.Exceptions.RestModel
{
	/// <summary>
	/// Basic RestModel from Exception
	/// </summary>
	public class ErrorRestModel
	{
		/// <summary>
		/// Depth cap: the root is level 0 and children are built only while level is below 5, so at
		/// most five levels appear beneath it.
		/// </summary>
		internal const int MAX_LEVEL = 5;

		public ErrorRestModel(string type)
		{
			Type = type;
		}

		public ErrorRestModel(Exception exception) : this(exception, 0)
		{
		}

		private ErrorRestModel(Exception exception, int level)
		{
			Type = GetFriendlyName(exception.GetType());
			Reason = exception.Message;
			Source = exception.Source;

			var aggregateException = exception as AggregateException;
			// AggregateException is checked first, so its full InnerExceptions list is used
			// instead of the single InnerException.
			if (aggregateException != null && level < MAX_LEVEL)
				InnerExceptions = aggregateException.InnerExceptions.Select(x => new ErrorRestModel(x, level + 1)).ToArray();
			else if (exception.InnerException != null && level < MAX_LEVEL)
				InnerExceptions = new[] { new ErrorRestModel(exception.InnerException, level + 1) };
		}

		public ErrorRestModel(AggregateActionException exception)
		{
			Type = GetFriendlyName(exception.GetType());
			Reason = exception.Message;
			Source = exception.Source;

			if (exception.ActionsExceptions != null)
				InnerExceptions = exception.ActionsExceptions.Select(x => new ErrorRestModel(x, 1)).ToArray();
		}

		public ErrorRestModel(ACannotRemoveException exception) : this((Exception)exception)
		{
			LockObjects = exception.Present();
		}

		[Required]
		public string Type { get; set; }

		[Required]
		public string Reason { get; set; }

		[Required]
		public string Source { get; set; }

		public object LockObjects { get; set; }

		public ErrorRestModel[] InnerExceptions { get; set; }

		public static string GetFriendlyName(Type type)
		{
			if (!type.IsGenericType)
				return type.Name;

			var friendlyName = type.Name;
			var iBacktick = friendlyName.IndexOf('`');
			if (iBacktick > 0)
				friendlyName = friendlyName.Remove(iBacktick);

			// For example, Dictionary`2 over string and int becomes "Dictionary<String,Int32,";
			// the next line cuts the trailing comma.
			friendlyName = type.GetGenericArguments().Aggregate(friendlyName + "<", (current, genericArgument) => current + genericArgument.Name + ",");

			return friendlyName.Remove(friendlyName.Length - 1) + ">";
		}
	}
}
