/*
 * Marker exception with no members beyond those inherited from Exception.
 */
using System;

namespace Tallarel.Vision.Web.PropertyUpdater.Exceptions
{
    public class PropertyUpdaterTypeMismatch : Exception
    {
    }
}
