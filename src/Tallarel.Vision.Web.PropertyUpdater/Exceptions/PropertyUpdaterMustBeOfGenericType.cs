/*
 * Thrown when the converter receives a type that isn't PropertyUpdater<T>.
 */
using System;

namespace Tallarel.Vision.Web.PropertyUpdater.Exceptions
{
    public class PropertyUpdaterMustBeOfGenericType : Exception
    {
    }
}
