/*
 * Wraps the exception thrown while binding one named property. It reuses that exception's message
 * and keeps it as InnerException, which ExceptionHandler inspects.
 */
#region Using Directives

using System;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Exceptions
{
    public class PropertyBindingException : Exception
    {
        /// <summary>
        /// exception must not be null, because its Message is read in the base constructor call.
        /// </summary>
        public PropertyBindingException(string propertyName, Exception exception) : base(exception.Message, exception)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }

        public override string ToString()
        {
            return PropertyName + ": " + Message;
        }
    }
}
