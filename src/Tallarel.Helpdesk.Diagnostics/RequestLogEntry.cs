/*
 * Describes one handled REST request; the in-memory logger groups entries by Endpoint and counts
 * the ones with a non-null Exception.
 */
using System;
using System.Net;

namespace Tallarel.Helpdesk.Diagnostics
{
	public class RequestLogEntry
	{
		public Guid Id { get; set; }

		public string Endpoint { get; set; }

		public HttpStatusCode StatusCode { get; set; }

		public TimeSpan Duration { get; set; }

		public DateTime Timestamp { get; set; }

	  public Exception Exception { get; set; }
	}
}
