using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Tallarel.nVision.Web.Tests.Service;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Email
{
    /// <summary>
    /// Mail in and out of the started service: a mail nVision hands to the Helpdesk's Courier module
    /// becomes a ticket, and what the modules send (Helpdesk notifications, the BusinessView and
    /// SecurityDashboard password-reset mails) leaves through each module's e-mail sender host to
    /// nVision, which writes it to its mail folder.
    /// </summary>
    [Collection("service")]
    public class ServiceEmailTests
    {
        private readonly StartedService _service;

        public ServiceEmailTests(StartedService service)
        {
            _service = service;
        }

        [Fact]
        public void MailToTheHelpdesk_BecomesATicketOfItsSender_WhoIsSentTheConfirmation()
        {
            Assert.True(_service.Started);

            var ticket = MailToHelpdesk("<incoming@example.test>", "Printer is broken", "It prints nothing.");

            Assert.Equal(2, _service.Scalar($"select \"Requester_Id\" from helpdesk.\"Tickets\" where \"Id\" = '{ticket}'"));
            Assert.Contains("It prints nothing.", (string)_service.Scalar($"select \"Description\" from helpdesk.\"Tickets\" where \"Id\" = '{ticket}'"));
            var mail = WaitForMail(m => (string)m["to"] == "\"Eve Enduser\" <eve@example.test>" && ((string)m["subject"]).Contains("Printer is broken"));
            Assert.Contains("Ticket created via email", (string)mail["subject"]);
        }

        [Fact]
        public void PublicCommentOfTheAdmin_ReachesTheRequesterAsMail_WithTheStampOfItsMessageId()
        {
            Assert.True(_service.Started);
            var ticket = MailToHelpdesk("<comment@example.test>", "Scanner is slow", "It takes minutes.");

            using (var admin = _service.Client(_service.SignIn()))
            {
                var comment = new JObject { ["content"] = "<p>Driver updated</p>", ["isInternal"] = false }.ToString();
                var response = admin.PostAsync($"tickets/{ticket}/events", new StringContent(comment, Encoding.UTF8, "application/json")).Result;
                Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            }

            var mail = WaitForMail(m => ((string)m["subject"]).Contains("Scanner is slow - new comment"));
            Assert.Equal("\"Eve Enduser\" <eve@example.test>", (string)mail["to"]);
            Assert.Contains("Driver updated", (string)mail["content"]);
            Assert.Contains("## Please respond above this line ##", (string)mail["content"]);
            Assert.Equal(1L, _service.Scalar(
                $"select count(*) from helpdesk.\"EmailStamps\" where \"MessageId\" = '{mail["messageId"]}' and \"To_Id\" = 2"));
        }

        /// <summary>
        /// The nVisionDotNet Web API queues a password reset in the module's bus table under the
        /// event's name in the product's assemblies; the module's handler sends the mail.
        /// </summary>
        [Fact]
        public void PasswordResetQueuedByTheWebApi_IsMailedByBusinessViewAndSecurityDashboard()
        {
            Assert.True(_service.Started);

            QueueWebApiEvent("businessview", "Tallarel.BusinessView.Users", "bv-token");
            QueueWebApiEvent("securitydashboard", "Tallarel.SecurityDashboard.Users", "sd-token");

            var smartTime = WaitForMail(m => ((string)m["content"]).Contains("bv-token"));
            Assert.Equal(("\"Anna Admin\" <admin@example.test>", "[SmartTime] Password reset"), ((string)smartTime["to"], (string)smartTime["subject"]));
            Assert.Contains("set-new-password/bv-token", (string)smartTime["content"]);
            var adminCenter = WaitForMail(m => ((string)m["content"]).Contains("sd-token"));
            Assert.Equal(("\"Anna Admin\" <admin@example.test>", "[nVision AdminCenter] Password reset"), ((string)adminCenter["to"], (string)adminCenter["subject"]));
        }

        /// <summary>Hands the mail from eve to the Helpdesk as nVision does; the id of the ticket it made.</summary>
        private Guid MailToHelpdesk(string messageId, string subject, string content)
        {
            var mail = new JArray(new JObject
            {
                ["from"] = "Eve <eve@example.test>", ["to"] = new JArray("helpdesk@example.test"),
                ["messageId"] = messageId, ["subject"] = subject, ["content"] = content
            });
            using (var http = new HttpClient())
            {
                var answer = http.PostAsync(_service.NVisionAddress + "courier/Tallarel.Helpdesk.CourierApi.Modules.IIncomingEmailHandlerModule.OnNewMessage",
                    new StringContent(mail.ToString(), Encoding.UTF8)).Result;
                Assert.True(answer.IsSuccessStatusCode, answer.Content.ReadAsStringAsync().Result);
            }

            return (Guid)_service.Scalar($"select \"Id\" from helpdesk.\"Tickets\" where \"Subject\" = '{subject}'");
        }

        private void QueueWebApiEvent(string schema, string assembly, string token) => _service.Scalar(
            $"insert into {schema}.\"BusEvents\" (\"CreationDate\", \"Handled\", \"HandleTimestamp\", \"DomainEventPayload\", \"DomainEventType\", \"SerializationDuration\") " +
            $"values (now() at time zone 'utc', false, '0001-01-01 00:00:01', '{{\"UserId\":1,\"Token\":\"{token}\",\"IpAddress\":\"10.0.0.5\",\"OperatingSystem\":\"Linux\"}}', " +
            $"'{assembly}.DomainEvents.PasswordResetRequested, {assembly}, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null', interval '1 ms')");

        /// <summary>The first mail in nVision's mail folder that matches, waiting for the sender hosts.</summary>
        private JObject WaitForMail(Func<JObject, bool> match)
        {
            for (var i = 0; i < 120; i++)
            {
                var mail = (Directory.Exists(_service.MailFolder) ? Directory.GetFiles(_service.MailFolder) : new string[0])
                    .Select(Read).FirstOrDefault(m => m != null && match(m));
                if (mail != null)
                {
                    return mail;
                }

                Thread.Sleep(500);
            }

            throw new TimeoutException("no such mail reached nVision");
        }

        /// <summary>A mail file, or null while the stand-in is still writing it.</summary>
        private static JObject Read(string file)
        {
            try
            {
                return JObject.Parse(File.ReadAllText(file));
            }
            catch (Exception e) when (e is IOException || e is Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }
    }
}
