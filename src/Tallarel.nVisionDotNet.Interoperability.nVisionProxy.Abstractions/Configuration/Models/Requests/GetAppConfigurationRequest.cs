/*
 * Asks for the application configuration, carrying only the session token from the base.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Requests;

public class GetAppConfigurationRequest : RequestBase;
