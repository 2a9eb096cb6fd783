using System;
using System.Net;
using System.Net.Http;
using Npgsql;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Service
{
    /// <summary>
    /// The service's start itself, on its own instance (the stop ends it): the migrations run on
    /// start, every active module answers at its path, the nVision stand-in is accepted as the
    /// Courier peer, and Stop ends the hosts.
    /// </summary>
    public class ServiceStartTests
    {
        [Fact]
        public void Start_MigratesAndEveryActiveModuleAnswers_TheNVisionPeerIsAccepted_StopEndsIt()
        {
            using (var service = new StartedService())
            {
                Assert.True(service.Started);
                Assert.True(service.PeerConnected, "the nVision stand-in was not accepted");

                using (var http = service.Client())
                {
                    // Every module host sits behind its authentication: answering 401 without a
                    // session shows the module's Web API pipeline runs at its path.
                    Assert.Equal(HttpStatusCode.Unauthorized, http.GetAsync("st/settings").Result.StatusCode);
                    Assert.Equal(HttpStatusCode.Unauthorized, http.GetAsync("ac/dashboards").Result.StatusCode);
                }

                using (var connection = new NpgsqlConnection(service.ConnectionString))
                {
                    connection.Open();
                    var schemas = new NpgsqlCommand("select count(*) from information_schema.tables where table_name = '__MigrationHistory'", connection).ExecuteScalar();
                    Assert.Equal(3L, schemas); // interoperability, businessview, securitydashboard
                }

                Assert.True(service.Stop());
                Assert.ThrowsAny<Exception>(() => new HttpClient().GetAsync(service.ApiAddress + "st/settings").Result);
            }
        }
    }
}
