/*
 * Converts CSV between streams and typed lists with CsvHelper under invariant culture, and writes
 * output as UTF-8 bytes.
 */
using System.Globalization;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Csv;

public class CsvService : ICsvService
{
    public List<T> GetRecords<T>(Stream file)
    {
        using var reader = new StreamReader(file);
        using var csv = new CsvReader(reader, CultureInfo.InvariantCulture, leaveOpen: false);
        // ToList reads every row before the reader is disposed.
        return csv.GetRecords<T>().ToList();
    }

    public async Task<byte[]> ToByteArrayAsync<T>(List<T> records)
    {
        using var ms = new MemoryStream();
        await using var writer = new StreamWriter(ms, Encoding.UTF8);
        await using var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, leaveOpen: false);

        await csv.WriteRecordsAsync(records);
        // Flushing before ToArray moves buffered text into the stream; without it, the array may
        // be missing the last rows.
        await writer.FlushAsync();

        return ms.ToArray();
    }
}
