/*
 * Data class for an address row with only public get/set properties. It holds IP, DNS and MAC
 * values, interface status and counter fields, byte sums, and links by integer id to a network and
 * a host. Every property except Id is nullable, so an unset column reads as null.
 */
using System;

namespace Tallarel.nVisionDotNet.nVisionDataContext.Models;

public class Address
{
    public int Id { get; set; }

    public int? Status { get; set; }

    public string? Ipaddress { get; set; }

    public string? Dnsname { get; set; }

    public string? Macaddresshex { get; set; }

    public bool? Isprimary { get; set; }

    public bool? Dnsresolved { get; set; }

    public string? Nicbrand { get; set; }

    public string? Fdescription { get; set; }

    public long? Speed { get; set; }

    /// <summary>
    /// NetworkId and HostId are plain ids with no navigation properties, so related rows must be
    /// loaded separately.
    /// </summary>
    public int? NetworkId { get; set; }

    public int? HostId { get; set; }

    public bool? Deleted { get; set; }

    public bool? Snmpmanageable { get; set; }

    public int? Iftableindex { get; set; }

    public int? CounterinId { get; set; }

    public int? CounteroutId { get; set; }

    public DateTime? Lastidentificationtime { get; set; }

    public string? Remoteid { get; set; }

    public int? Operationalstatus { get; set; }

    /// <summary>
    /// The byte sums are long, which leaves room for large running totals.
    /// </summary>
    public long? Incomingbytessum { get; set; }

    public long? Outgoingbytessum { get; set; }

    public string? Alias { get; set; }
}
