/*
 * Attribute that tags an event class with a full type name string, read back through FullTypeName.
 */
using System;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions
{
    public class NVisionWebDomainEventTypeAttribute : Attribute
    {
        public string FullTypeName { get; }

        public NVisionWebDomainEventTypeAttribute(string fullTypeName)
        {
            FullTypeName = fullTypeName;
        }
    }
}
