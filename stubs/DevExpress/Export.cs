// Stand-in for the DevExpress document engine and its exporters (not served; a renderer): creating a
// document runs the report's data source with the report's parameters, and each export writes the
// rows it returned in that format's plainest form (PDF text page, OOXML workbook and document,
// SpreadsheetML for XLS, RTF, MHT, HTML, text, CSV, and a PNG carrying the rows as text).
using System.Collections;
using System.Globalization;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// This stub declares only four values; DevExpress's enum also has the top, bottom and
    /// justified alignments.
    /// </summary>
    public enum TextAlignment { TopLeft, MiddleLeft, MiddleCenter, MiddleRight }
    public enum EncodingType { Default, UTF8 }

    public class TextExportOptionsBase
    {
        public Encoding Encoding { get; set; } = Encoding.UTF8;
        public EncodingType EncodingType { get; set; }
    }

    public class CsvExportOptions : TextExportOptionsBase
    {
        public string Separator { get; set; } = ",";
    }

    public class TextExportOptions : TextExportOptionsBase
    {
        public string Separator { get; set; } = "\t";
    }

    public class PrintPreviewOptions
    {
        public string DefaultFileName { get; set; } = "Document";
    }

    public class ExportOptions
    {
        public CsvExportOptions Csv { get; } = new();
        public TextExportOptions Text { get; } = new();
        public PrintPreviewOptions PrintPreview { get; } = new();
    }

    public class PrintingSystemBase
    {
    }
}

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// The rows a report's data source returned, with the report's title.
    /// </summary>
    internal sealed record ReportDocument(string Title, List<string> Columns, List<Dictionary<string, object?>> Rows);

    public partial class XtraReport
    {
        private ReportDocument? _document;

        /// <summary>
        /// Runs the data source (the query named by DataMember, else the first) with the report's
        /// parameters; exports then write these rows.
        /// </summary>
        public async Task CreateDocumentAsync(CancellationToken cancellationToken = default)
        {
            var (columns, rows) = await FetchRows(DataMember, cancellationToken);
            _document = new ReportDocument(DisplayName ?? Name, columns, rows);
        }

        internal async Task<(List<string> Columns, List<Dictionary<string, object?>> Rows)> FetchRows(string? dataMember, CancellationToken cancellationToken)
        {
            var started = DateTime.UtcNow;
            var result = DataSource switch
            {
                SqlDataSource sql => await sql.FetchAsync(dataMember, GetService<IConnectionProviderService>(), Resolve, cancellationToken),
                ObjectDataSource obj => await obj.FetchAsync(Resolve),
                IEnumerable items and not string => DataRows.FromObjects(items),
                _ => ([], [])
            };
            if (DataSource is SqlDataSource source)
                DevExpress.Xpo.Logger.LogManager.Log(DateTime.UtcNow - started, string.Join(";\n", source.Queries.Select(x => x.Sql)));
            return result;
        }

        /// <summary>
        /// A query parameter's value: an expression "?Name" ("?Name.Start", "?Name.End" for a
        /// range) reads the report parameter; any other value is used as it is.
        /// </summary>
        private object? Resolve(object? value)
        {
            if (value is not DevExpress.DataAccess.Sql.Expression expression)
                return value;
            var text = expression.ExpressionString.Trim().TrimStart('?');
            var part = text.EndsWith(".Start") ? "Start" : text.EndsWith(".End") ? "End" : null;
            var name = part is null ? text : text[..text.LastIndexOf('.')];
            var parameterValue = Parameters[name]?.Value;
            if (part is not null && parameterValue is not null && parameterValue.GetType().IsGenericType
                && parameterValue.GetType().GetGenericTypeDefinition() == typeof(Range<>))
                return parameterValue.GetType().GetProperty(part)!.GetValue(parameterValue);
            return parameterValue;
        }

        private async Task<ReportDocument> Document(CancellationToken cancellationToken)
        {
            if (_document is null)
                await CreateDocumentAsync(cancellationToken);
            return _document!;
        }

        /// <summary>
        /// The Encoding and EncodingType of the options are ignored, and the text is always written
        /// as UTF-8 in this stub; DevExpress writes with the encoding the options name.
        /// </summary>
        public async Task ExportToCsvAsync(Stream stream, CsvExportOptions? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Exporters.Delimited(await Document(cancellationToken), (options ?? ExportOptions.Csv).Separator, true), cancellationToken);

        public async Task ExportToTextAsync(Stream stream, TextExportOptions? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Exporters.Delimited(await Document(cancellationToken), (options ?? ExportOptions.Text).Separator, false), cancellationToken);

        /// <summary>
        /// The options argument of this export and of the exports below is ignored in this stub;
        /// DevExpress's exporters apply their own option classes.
        /// </summary>
        public async Task ExportToHtmlAsync(Stream stream, object? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Encoding.UTF8.GetBytes(Exporters.Html(await Document(cancellationToken))), cancellationToken);

        public async Task ExportToMhtAsync(Stream stream, object? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Encoding.UTF8.GetBytes(Exporters.Mht(await Document(cancellationToken))), cancellationToken);

        public async Task ExportToRtfAsync(Stream stream, object? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Encoding.ASCII.GetBytes(Exporters.Rtf(await Document(cancellationToken))), cancellationToken);

        public async Task ExportToPdfAsync(Stream stream, object? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Exporters.Pdf(await Document(cancellationToken)), cancellationToken);

        public async Task ExportToXlsAsync(Stream stream, object? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Encoding.UTF8.GetBytes(Exporters.SpreadsheetMl(await Document(cancellationToken))), cancellationToken);

        public async Task ExportToXlsxAsync(Stream stream, object? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Exporters.Xlsx(await Document(cancellationToken)), cancellationToken);

        public async Task ExportToDocxAsync(Stream stream, object? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Exporters.Docx(await Document(cancellationToken)), cancellationToken);

        public async Task ExportToImageAsync(Stream stream, object? options = null, CancellationToken cancellationToken = default) =>
            await Write(stream, Exporters.Png(await Document(cancellationToken)), cancellationToken);

        private static async Task Write(Stream stream, byte[] data, CancellationToken cancellationToken) =>
            await stream.WriteAsync(data, cancellationToken);
    }

    internal static class Exporters
    {
        public static string Cell(object? value) => value switch
        {
            null => "",
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            IEnumerable e and not string => string.Join(", ", e.Cast<object?>().Select(Cell)),
            _ => value.ToString() ?? ""
        };

        private static IEnumerable<string[]> Lines(ReportDocument document) =>
            document.Rows.Select(row => document.Columns.Select(c => Cell(row.GetValueOrDefault(c))).ToArray()).Prepend(document.Columns.ToArray());

        public static byte[] Delimited(ReportDocument document, string separator, bool quote)
        {
            string Escape(string text) => quote && (text.Contains(separator) || text.Contains('"') || text.Contains('\n'))
                ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
            var builder = new StringBuilder();
            foreach (var line in Lines(document))
                builder.Append(string.Join(separator, line.Select(Escape))).Append("\r\n");
            return Encoding.UTF8.GetBytes(builder.ToString());
        }

        public static string Html(ReportDocument document)
        {
            var builder = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>")
                .Append(WebUtility.HtmlEncode(document.Title)).Append("</title></head><body><h1>")
                .Append(WebUtility.HtmlEncode(document.Title)).Append("</h1><table border=\"1\">");
            var first = true;
            foreach (var line in Lines(document))
            {
                var tag = first ? "th" : "td";
                builder.Append("<tr>").Append(string.Concat(line.Select(x => $"<{tag}>{WebUtility.HtmlEncode(x)}</{tag}>"))).Append("</tr>");
                first = false;
            }
            return builder.Append("</table></body></html>").ToString();
        }

        public static string Mht(ReportDocument document) =>
            "MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"report\"; type=\"text/html\"\r\n\r\n--report\r\n" +
            "Content-Type: text/html; charset=\"utf-8\"\r\nContent-Location: report.html\r\n\r\n" + Html(document) + "\r\n--report--\r\n";

        public static string Rtf(ReportDocument document)
        {
            static string Escape(string text) => string.Concat(text.Select(c => c switch
            {
                '\\' or '{' or '}' => "\\" + c,
                > (char)127 => $"\\u{(short)c}?",
                _ => c.ToString()
            }));
            var builder = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\f0\\fs20 {\\b ").Append(Escape(document.Title)).Append("}\\par\r\n");
            foreach (var line in Lines(document))
                builder.Append(string.Join("\\tab ", line.Select(Escape))).Append("\\par\r\n");
            return builder.Append('}').ToString();
        }

        /// <summary>
        /// One page per 50 lines of Helvetica text, with the object offsets in the cross-reference
        /// table.
        /// </summary>
        public static byte[] Pdf(ReportDocument document)
        {
            static string Escape(string text) => new(text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")
                .Select(c => c > 255 ? '?' : c).ToArray());
            var lines = Lines(document).Select(x => string.Join("   ", x)).Prepend(document.Title).ToList();
            var pages = lines.Chunk(50).ToList();
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                $"<< /Type /Pages /Kids [{string.Join(" ", pages.Select((_, i) => $"{4 + i * 2} 0 R"))}] /Count {pages.Count} >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 9 Tf 40 800 Td 12 TL\n");
                foreach (var line in page)
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                content.Append("ET");
                objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count + 2} 0 R >>");
                objects.Add($"<< /Length {Encoding.Latin1.GetByteCount(content.ToString())} >>\nstream\n{content}\nendstream");
            }

            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = Encoding.Latin1.GetByteCount(pdf.ToString());
            pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
                pdf.Append($"{offset:D10} 00000 n \n");
            pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.Latin1.GetBytes(pdf.ToString());
        }

        public static string SpreadsheetMl(ReportDocument document)
        {
            var builder = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><?mso-application progid=\"Excel.Sheet\"?>")
                .Append("<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Report\"><Table>");
            foreach (var line in Lines(document))
                builder.Append("<Row>").Append(string.Concat(line.Select(x => $"<Cell><Data ss:Type=\"String\">{SecurityElement.Escape(x)}</Data></Cell>"))).Append("</Row>");
            return builder.Append("</Table></Worksheet></Workbook>").ToString();
        }

        private static byte[] Zip(params (string Name, string Content)[] entries)
        {
            using var memory = new MemoryStream();
            using (var zip = new ZipArchive(memory, ZipArchiveMode.Create))
                foreach (var (name, content) in entries)
                {
                    using var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false));
                    writer.Write(content);
                }
            return memory.ToArray();
        }

        private const string Declaration = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>";

        public static byte[] Xlsx(ReportDocument document)
        {
            var rows = new StringBuilder();
            foreach (var line in Lines(document))
                rows.Append("<row>").Append(string.Concat(line.Select(x => $"<c t=\"inlineStr\"><is><t>{SecurityElement.Escape(x)}</t></is></c>"))).Append("</row>");
            return Zip(
                ("[Content_Types].xml", Declaration + "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>"),
                ("_rels/.rels", Declaration + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>"),
                ("xl/workbook.xml", Declaration + "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"Report\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>"),
                ("xl/_rels/workbook.xml.rels", Declaration + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>"),
                ("xl/worksheets/sheet1.xml", Declaration + $"<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>{rows}</sheetData></worksheet>"));
        }

        public static byte[] Docx(ReportDocument document)
        {
            var body = new StringBuilder($"<w:p><w:r><w:rPr><w:b/></w:rPr><w:t>{SecurityElement.Escape(document.Title)}</w:t></w:r></w:p><w:tbl>");
            foreach (var line in Lines(document))
                body.Append("<w:tr>").Append(string.Concat(line.Select(x => $"<w:tc><w:p><w:r><w:t xml:space=\"preserve\">{SecurityElement.Escape(x)}</w:t></w:r></w:p></w:tc>"))).Append("</w:tr>");
            body.Append("</w:tbl><w:p/>");
            return Zip(
                ("[Content_Types].xml", Declaration + "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>"),
                ("_rels/.rels", Declaration + "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>"),
                ("word/document.xml", Declaration + $"<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>{body}</w:body></w:document>"));
        }

        private static uint Crc32(IEnumerable<byte> bytes)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc ^ 0xFFFFFFFFu;
        }

        /// <summary>
        /// A one-pixel white PNG whose tEXt chunk holds the rows as tab-separated text.
        /// </summary>
        public static byte[] Png(ReportDocument document)
        {
            using var memory = new MemoryStream();
            memory.Write([0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A]);
            void Chunk(string type, byte[] data)
            {
                var header = Encoding.ASCII.GetBytes(type);
                memory.Write(BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(data.Length)));
                memory.Write(header);
                memory.Write(data);
                var crc = Crc32(header.Concat(data));
                memory.Write(BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(crc)));
            }
            Chunk("IHDR", [0, 0, 0, 1, 0, 0, 0, 1, 8, 2, 0, 0, 0]);
            var text = Encoding.Latin1.GetBytes(Encoding.Latin1.GetString(Delimited(document, "\t", false)));
            Chunk("tEXt", Encoding.Latin1.GetBytes("Comment\0").Concat(text).ToArray());
            using (var deflated = new MemoryStream())
            {
                using (var zlib = new ZLibStream(deflated, CompressionLevel.Optimal, true))
                    zlib.Write([0, 255, 255, 255]);
                Chunk("IDAT", deflated.ToArray());
            }
            Chunk("IEND", []);
            return memory.ToArray();
        }
    }
}
