/*
 * Lists the output formats a generated report can take, numbered 0 to 9.
 */
namespace Tallarel.nVisionDotNet.Domain.Reports;

public enum ReportFileFormat
{
    Pdf,
    Xls,
    Xlsx,
    Rtf,
    Docx,
    Mht,
    Html,
    Text,
    Csv,
    Image
}
