/*
 * Serializes an XmlDocument to a byte array by saving it into an in-memory stream and copying the
 * buffer out.
 */
using System.Xml;

namespace Tallarel.nVisionDotNet.Reporting.App.Extensions
{
    public static class XmlDocumentExtensions
    {
        public static byte[] ToBytes(this XmlDocument xml)
        {
            using var stream = new MemoryStream();
            xml.Save(stream);

            return stream.ToArray();
        }
    }
}
