/*
 * Loads report layout XML from bytes or from text, and rewrites the DisplayName localization entry
 * in place. The byte overload decodes the bytes, then calls the string overload.
 */
using System.Text;
using System.Xml;

namespace Tallarel.nVisionDotNet.Reporting.App.Extensions
{
    public static class XmlReportExtensions
    {
        public static XmlDocument LoadXmlReport(this byte[] layoutData)
        {
            using var layoutStream = new MemoryStream(layoutData);
            // Byte-order-mark detection lets a UTF-16 or UTF-32 mark override the UTF-8 default,
            // and the mark is dropped before parsing.
            using var layoutStreamReader = new StreamReader(layoutStream, Encoding.UTF8, true);

            var layoutString = layoutStreamReader.ReadToEnd();

            return LoadXmlReport(layoutString);
        }

        public static XmlDocument LoadXmlReport(this string layoutData)
        {
            var xml = new XmlDocument();
            xml.LoadXml(layoutData);

            return xml;
        }

        public static XmlDocument UpdateDisplayName(this XmlDocument xml, string displayName)
        {
            var displayNode = xml.SelectSingleNode(@"/XtraReportsLayoutSerializer/LocalizationItems/*[@Path='DisplayName']");
            // A missing node or Data attribute leaves the document unchanged instead of throwing.
            if (displayNode?.Attributes?["Data"] != null)
            {
                displayNode.Attributes["Data"].Value = displayName;
            }

            return xml;
        }
    }
}
