using Tallarel.nVisionDotNet.Common.Api.Modules;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.Swagger;

namespace Tallarel.nVisionDotNet.WebApi.Extensions;

public static class SwaggerGeneratorExtensions
{
    /// <summary>
    /// Generates Swagger v3 JSON files for all registered modules and writes them to disk.
    /// Prefers the asynchronous Swashbuckle provider if available (newer packages),
    /// falling back to the synchronous provider for older versions.
    /// </summary>
    public static async Task GenerateSwaggerFilesAsync(this WebApplication app)
    {
        var logger = app.Logger;
        logger.LogInformation("Starting swagger:generate");

        var modules = app.Services.GetRequiredService<ModuleProvider>()
                                              .Modules;
        // When both providers are registered, the async one is used.
        var asyncProvider = app.Services.GetService<IAsyncSwaggerProvider>();
        var provider = app.Services.GetService<ISwaggerProvider>();

        if (asyncProvider is null && provider is null)
        {
            logger.LogError("Swagger provider not available. Ensure AddSwaggerAndConfigure() is called before generation.");
            throw new InvalidOperationException("Swagger provider not available.");
        }

        string outDir = GetDefaultOutputDirectory();
        Directory.CreateDirectory(outDir);

        foreach (var module in modules)
        {
            // The module name is used both as the Swagger document name and as the output file
            // name.
            string docName = module.Name;
            logger.LogInformation("Generating Swagger for module {Module}", docName);

            OpenApiDocument doc = asyncProvider is not null
                ? await asyncProvider.GetSwaggerAsync(docName, host: null, basePath: null)
                : provider!.GetSwagger(docName, host: null, basePath: null);

            // Modules without endpoints produce no file; a file left over from an earlier run is
            // neither overwritten nor deleted.
            if (doc.Paths.Count == 0)
            {
                logger.LogInformation("Skipping Swagger for module {Module}: no endpoints", docName);
                continue;
            }

            string filePath = Path.Combine(outDir, $"{docName}.swagger.json");
            // Creates the file or truncates an existing one.
            await using var stream = File.Create(filePath);
            await using var writer = new StreamWriter(stream);
            var jsonWriter = new OpenApiJsonWriter(writer);
            doc.SerializeAsV3(jsonWriter);
            // The writer is flushed explicitly so the JSON is on disk before the success message
            // is logged.
            await writer.FlushAsync();

            logger.LogInformation("Saved Swagger for module {Module} to {Path}", docName, filePath);
        }

        logger.LogInformation("Swagger generation completed. Exiting application.");
    }

    private static string GetDefaultOutputDirectory()
    {
        // try to compute solution root by locating the first directory that contains a .sln file
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the binaries to the file system root; the first folder with any .sln file
        // wins.
        for (var d = dir; d != null; d = d.Parent!)
        {
            var sln = d.EnumerateFiles("*.sln").FirstOrDefault();
            if (sln != null)
                return Path.Combine(d.FullName, "tools", "http-clients-generator", "generated-swagger");
        }

        // fallback to local "swagger" directory under application base
        return Path.Combine(AppContext.BaseDirectory, "swagger");
    }
}
