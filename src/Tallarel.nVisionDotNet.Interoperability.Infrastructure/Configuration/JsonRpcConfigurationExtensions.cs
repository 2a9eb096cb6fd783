/*
 * Adds a configuration source whose provider fetches application settings over JSON-RPC.
 * AddJsonRpcConfiguration registers a JsonRpcConfigurationSource, which creates a new
 * JsonRpcConfigurationProvider each time the configuration is built. On Load, the provider binds
 * JsonRpcSettings from an already built configuration, reads the session token and asks the
 * configuration connector for the app settings, which become the provider's entire key-value data.
 * In development a missing token skips the fetch; in any other environment a missing token, or any
 * failure of the call, raises JsonRpcConfigurationProviderException.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Serilog;
using Serilog.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Configuration;

public static class JsonRpcConfigurationExtensions
{
    public static IConfigurationBuilder AddJsonRpcConfiguration(
        this IConfigurationBuilder builder,
        IConfiguration configuration,
        IHostEnvironment hostEnvironment)
    {
        return builder.Add(new JsonRpcConfigurationSource(configuration, hostEnvironment));
    }
}

internal sealed class JsonRpcConfigurationProvider(IConfiguration configuration, IHostEnvironment hostEnvironment)
    : ConfigurationProvider
{
    private readonly IConfiguration _configuration = configuration;
    private readonly IHostEnvironment _hostEnvironment = hostEnvironment;

    /// <summary>
    /// Blocks until the fetch finishes; Wait surfaces exceptions from LoadAsync wrapped in an
    /// AggregateException.
    /// </summary>
    public override void Load() => LoadAsync().Wait();

    public async Task LoadAsync()
    {
        var jsonRpcSettings = new JsonRpcSettings();
        _configuration.GetSection(nameof(JsonRpcSettings)).Bind(jsonRpcSettings);
        var token = jsonRpcSettings.ConfigurationEndpoint?.Token;
        // In this case Data stays empty, so only the other sources supply settings.
        if (_hostEnvironment.IsDevelopment() && string.IsNullOrWhiteSpace(token))
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(token))
        {
            // Thrown outside the try in ReceiveAppConfigurationFromConnectorAsync, so this message
            // reaches the caller without the wrapping applied there.
            throw new JsonRpcConfigurationProviderException($"Started application without argument {nameof(JsonRpcSettings)}:{nameof(JsonRpcSettings.ConfigurationEndpoint)}:{nameof(JsonRpcSettings.ConfigurationEndpoint.Token)}.");
        }

        await ReceiveAppConfigurationFromConnectorAsync(token, jsonRpcSettings);
    }

    private async Task ReceiveAppConfigurationFromConnectorAsync(string token,
        JsonRpcSettings jsonRpcSettings)
    {
        IOptions<JsonRpcSettings> jsonRpcSettingsOptions = Options.Create(jsonRpcSettings);
        // Logs through the static Serilog Log.Logger rather than through an injected logger
        // factory.
        var logger = new Logger<ConfigurationJsonRpcConnector>(new SerilogLoggerFactory(Log.Logger));
        try
        {
            // await using disposes the connector once the call returns or throws.
            await using var configurationServerProxy = ConfigurationJsonRpcConnector.CreateWithoutServer(jsonRpcSettingsOptions, logger);
            var appConfigurationResponse = await configurationServerProxy.GetAppConfigurationAsync(
                new()
                {
                    SessionToken = token
                });
            // Replaces the provider's data dictionary with the received settings rather than
            // merging them into it.
            Data = appConfigurationResponse.AppSettings!;
            logger.LogInformation("External application configuration loaded.");
        }
        catch (Exception exception)
        {
            // Every failure of the call is wrapped with a fixed message and kept as the inner
            // exception.
            throw new JsonRpcConfigurationProviderException(exception);
        }
    }
}

internal sealed class JsonRpcConfigurationProviderException : Exception
{
    public JsonRpcConfigurationProviderException()
    { }

    public JsonRpcConfigurationProviderException(string message) : base(message)
    { }

    public JsonRpcConfigurationProviderException(Exception innerException) : base(
        "An error occurred while loading application configuration.", innerException)
    { }
}

internal sealed class JsonRpcConfigurationSource(IConfiguration configuration, IHostEnvironment hostEnvironment)
    : IConfigurationSource
{
    private readonly IConfiguration _configuration = configuration;
    private readonly IHostEnvironment _hostEnvironment = hostEnvironment;

    public IConfigurationProvider Build(IConfigurationBuilder builder)
    {
        return new JsonRpcConfigurationProvider(_configuration, _hostEnvironment);
    }
}
