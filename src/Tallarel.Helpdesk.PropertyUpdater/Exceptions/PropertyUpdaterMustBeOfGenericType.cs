/*
 * Thrown when the converter is built for a type other than PropertyUpdater<T>.
 */
using System;

namespace Tallarel.Helpdesk.PropertyUpdater.Exceptions
{
    public class PropertyUpdaterMustBeOfGenericType : Exception
    {
    }
}
