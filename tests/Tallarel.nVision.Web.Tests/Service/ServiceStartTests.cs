using System;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Service
{
    /// <summary>
    /// The service's start itself, on its own instance (the stop ends it): every module migrated
    /// on start, the nVision stand-in accepted as the Courier peer, sign-in through the Helpdesk
    /// against the stand-in's logins, every module answering at its path, and Stop ending the hosts.
    /// </summary>
    public class ServiceStartTests
    {
        [Fact]
        public void Start_EveryModuleAnswersAtItsPathForTheSignedInUser_StopEndsIt()
        {
            using (var service = new StartedService())
            {
                Assert.True(service.Started);
                Assert.True(service.PeerConnected, "the nVision stand-in was not accepted");
                Assert.Equal(4L, service.Scalar(
                    "select count(*) from information_schema.tables where table_name = '__MigrationHistory' " +
                    "and table_schema in ('interoperability', 'helpdesk', 'businessview', 'securitydashboard')"));
                Assert.Equal("Normal", service.Scalar("select \"Name\" from helpdesk.\"Priorities\" where \"Default\""));

                Assert.Null(service.SignIn("admin", "wrong"));
                var token = service.SignIn();
                Assert.NotNull(token);
                using (var anonymous = service.Client())
                using (var admin = service.Client(token))
                {
                    foreach (var path in new[] { "users/me", "st/settings", "ac/dashboards" })
                    {
                        Assert.Equal(HttpStatusCode.Unauthorized, anonymous.GetAsync(path).Result.StatusCode);
                        Assert.Equal(HttpStatusCode.OK, admin.GetAsync(path).Result.StatusCode);
                    }

                    Assert.Contains("\"userName\":\"admin\"", admin.GetStringAsync("users/me").Result);
                    // The reverse proxy hands /nVision/... to the nVisionDotNet Web API, which knows the same session.
                    Assert.Equal(HttpStatusCode.OK, admin.GetAsync(new Uri(new Uri(service.ApiAddress), "/nVision/api/users/me")).Result.StatusCode);
                }

                Assert.True(service.Stop());
                Assert.ThrowsAny<Exception>(() => new HttpClient().GetAsync(service.ApiAddress + "users/me").Result);
            }
        }
    }
}
