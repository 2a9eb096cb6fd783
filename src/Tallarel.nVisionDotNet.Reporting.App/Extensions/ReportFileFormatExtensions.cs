/*
 * Translates a ReportFileFormat into a MIME content type and a file extension. Both switches give
 * specific answers for known formats and fall back for the rest; for example, Text becomes txt,
 * Image becomes png, and Docx takes its lowercased enum name, docx.
 */
using Tallarel.nVisionDotNet.Domain.Reports;

namespace Tallarel.nVisionDotNet.Reporting.App.Extensions
{
    public static class ReportFileFormatExtensions
    {
        /// <summary>
        /// Unlisted formats fall back to application/octet-stream, the generic binary type, so any
        /// enum value still yields a usable header. Mht maps to message/rfc822, and Xlsx maps to
        /// the Office Open XML spreadsheet type.
        /// </summary>
        public static string ToContentType(this ReportFileFormat format)
        {
            return format switch
            {
                ReportFileFormat.Pdf => "application/pdf",
                ReportFileFormat.Xls => "application/vnd.ms-excel",
                ReportFileFormat.Xlsx => "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
                ReportFileFormat.Rtf => "application/rtf",
                ReportFileFormat.Docx => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
                ReportFileFormat.Mht => "message/rfc822",
                ReportFileFormat.Html => "text/html",
                ReportFileFormat.Text => "text/plain",
                ReportFileFormat.Csv => "text/csv",
                ReportFileFormat.Image => "image/png",
                _ => "application/octet-stream"
            };
        }
    
        /// <summary>
        /// The extension a generated file of the format gets, without the dot.
        /// </summary>
        public static string ToFileExtension(this ReportFileFormat format) => format switch
        {
            ReportFileFormat.Text => "txt",
            ReportFileFormat.Image => "png",
            _ => format.ToString().ToLowerInvariant()
        };
    }
}
