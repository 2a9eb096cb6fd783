/*
 * Sets up Kestrel as the web server with the Server response header turned off and HTTPS limited
 * to TLS 1.2 and 1.3. Certificate settings are read from the "HostSettings" section before Kestrel
 * is configured, and the HTTPS-defaults lambda captures them. When they are present, the server
 * certificate is looked up by thumbprint in the configured X509 store; otherwise ServerCertificate
 * is not assigned here.
 */
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.WebApi.StartupFilters;

namespace Tallarel.nVisionDotNet.WebApi.Extensions.DependencyInjection;

public static class WebApplicationBuilderExtensions
{
    public static WebApplicationBuilder UseKestrelAndConfigureServerCertificate(this WebApplicationBuilder builder)
    {
        // Null when the "HostSettings" section is missing or has no Certificate entry, which skips
        // the store lookup below.
        CertificateSettings? certSettings = builder.Configuration.GetCertificateSettings();

        builder.WebHost.UseKestrel(options =>
                                   {
                                       options.AddServerHeader = false;
                                       options.ConfigureHttpsDefaults(certOptions =>
                                                                      {
                                                                          certOptions.SslProtocols = System.Security.Authentication.SslProtocols.Tls12 |
                                                                                                     System.Security.Authentication.SslProtocols.Tls13;

                                                                          // Load nVision web certificate
                                                                          if (certSettings is not null)
                                                                          {
                                                                              using var store = new System.Security.Cryptography.X509Certificates.X509Store(
                                                                                  certSettings.Store,
                                                                                  certSettings.Location.ToStoreLocation());
                                                                              // Read-only access is enough because the store is
                                                                              // only searched, and the using declaration closes it
                                                                              // when the lambda ends.
                                                                              store.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
                                                                              // The last argument is validOnly, so with
                                                                              // AllowInvalid false only certificates that pass
                                                                              // validation are returned.
                                                                              var certs = store.Certificates.Find(System.Security.Cryptography.X509Certificates
                                                                                                                       .X509FindType.FindByThumbprint,
                                                                                                                  certSettings.Thumbprint,
                                                                                                                  !certSettings.AllowInvalid);
                                                                              // If nothing matches the thumbprint, this assigns
                                                                              // null.
                                                                              certOptions.ServerCertificate = certs.FirstOrDefault();
                                                                          }
                                                                      });
                                   });

        return builder;
    }
}
