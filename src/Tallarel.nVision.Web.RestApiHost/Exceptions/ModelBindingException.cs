/*
 * Exception that collects the per-property binding failures of one model. A null list becomes
 * empty, so PropertyBindingExceptions is never null. ExceptionHandler reports only the first
 * entry.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.Exceptions.RestModel;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Exceptions
{
    public class ModelBindingException : Exception
    {
        public readonly IList<PropertyBindingException> PropertyBindingExceptions;

        public ModelBindingException(IList<PropertyBindingException> exceptions)
        {
            PropertyBindingExceptions = exceptions ?? new List<PropertyBindingException>();
        }

        public override string ToString()
        {
            // Example: two failures give "Model binding exceptions: Name: msg1, Age: msg2".
            return "Model binding exceptions: " +
                   string.Join(", ", PropertyBindingExceptions.Select(e => e.ToString()));
        }
    }
}
