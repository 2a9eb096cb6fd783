/*
 * Converts shared-dashboard session ids between Guid and the "N" text form of 32 hex digits with
 * no hyphens. ParseSessionId rejects bad text, ValidateSessionId only checks it, and
 * ToSessionString produces it.
 */
using Tallarel.Core.Domain;
using Tallarel.nVision.Web.Exceptions;
using System;

namespace Tallarel.SecurityDashboard.Dashboard
{
    public class SessionIdHelper
    {
        private const string SessionIdFormat = "N";

        public static Guid ParseSessionId(string sessionId)
        {
            // Hyphenated or braced Guid text fails TryParseExact with "N". In that case
            // Require.IsTrue is given the ArgumentException factory.
            Require.IsTrue(Guid.TryParseExact(sessionId, SessionIdFormat, out var sessionGuid),
                () => new ArgumentException<string>(nameof(sessionId)));

            return sessionGuid;
        }

        public static string ToSessionString(Guid id) => id.ToString(SessionIdFormat);

        public static bool ValidateSessionId(string sessionId)
        {
            return Guid.TryParseExact(sessionId, SessionIdFormat, out _);
        }
    }
}
