/*
 * Copies an uploaded form file into a MemoryStream and returns the bytes, so the whole upload is
 * held in memory at once.
 */
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Reporting.Api.Extensions;

public static class FormFileExtensions
{
    public static byte[] ToByteArray(this IFormFile file)
    {
        using var memoryStream = new MemoryStream();
        file.CopyTo(memoryStream);
        return memoryStream.ToArray();
    }
}
