/*
 * Reads typed records from a CSV stream and writes a list of records back to bytes.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Services.Csv
{
    public interface ICsvService
    {
        List<T> GetRecords<T>(Stream file);

        Task<byte[]> ToByteArrayAsync<T>(List<T> records);
    }
}
