/*
 * Reads embedded manifest resources from a type's assembly, naming each one as the type's
 * namespace, a dot and the file name. The Try variants return null when no resource has that name,
 * and the other readers turn that case into FileNotFoundException. ReadAndDeserializeAsync reads
 * the resource named after the type plus ".json" and deserializes it, accepting enums written as
 * strings.
 */
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Common.App.Helpers;

public static class ResourceReader
{
    public static string Read(Type type, string fileName)
    {
        string? contents = TryRead(type, fileName);

        if (contents == null)
            throw new FileNotFoundException("Unable to find the file.", type.Namespace + '.' + fileName);

        return contents;
    }

    public static string? TryRead(Type type, string fileName)
    {
        // Example: a type in namespace A.B with file x.sql looks up "A.B.x.sql". A type with no
        // namespace gives ".x.sql", because a null namespace concatenates as empty.
        string path = type.Namespace + '.' + fileName;

        using Stream? stream = type.Assembly.GetManifestResourceStream(path);

        if (stream == null)
            return null;

        using StreamReader reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }

    public static byte[] ReadByteArray(Type type, string fileName)
    {
        string path = type.Namespace + '.' + fileName;

        using Stream? stream = type.Assembly.GetManifestResourceStream(path);

        if (stream == null)
            throw new FileNotFoundException("Unable to find the file.", path);

        using StreamReader reader = new StreamReader(stream);
        using MemoryStream memoryStream = new MemoryStream();

        // The StreamReader is only used for its BaseStream, so the raw bytes are copied without
        // any text decoding.
        reader.BaseStream.CopyTo(memoryStream);
        return memoryStream.ToArray();
    }

    public static async Task<string> ReadAsync(Type type, string fileName)
    {
        string? contents = await TryReadAsync(type, fileName);

        if (contents == null)
            throw new FileNotFoundException("Unable to find the file.", type.Namespace + '.' + fileName);

        return contents;
    }

    public static async Task<string?> TryReadAsync(Type type, string fileName)
    {
        string path = type.Namespace + '.' + fileName;

        using Stream? stream = type.Assembly.GetManifestResourceStream(path);

        if (stream == null)
            return null;

        using StreamReader reader = new StreamReader(stream);
        return await reader.ReadToEndAsync();
    }

    public static async Task<T> ReadAndDeserializeAsync<T>(Type type)
    {
        string fileName = type.Name + ".json";
        string fileContents = await ReadAsync(type, fileName);

        try
        {
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                Converters = { new JsonStringEnumConverter() }
            };

            // Deserialize returns null for a JSON literal null, and that result is treated as a
            // failure.
            T? result = JsonSerializer.Deserialize<T>(fileContents, options);

            if (result == null)
                throw new InvalidOperationException($"Failed to deserialize '{fileName}'.");

            return result;
        }
        catch (Exception ex)
        {
            // Every failure is wrapped again, including the null-result exception thrown just
            // above, so callers always see an InvalidOperationException for parse problems.
            throw new InvalidOperationException($"Failed to deserialize '{fileName}'.", ex);
        }
    }
}
