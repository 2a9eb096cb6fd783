/*
 * Data class for a host row with only get/set properties. It covers identity, monitoring flags and
 * intervals, SNMP settings, several credential sets, agent data and inventory blobs. Related rows
 * are linked only by integer ids such as ParenthostId, Companyid and Credentialsgroupid. Most
 * properties are nullable, but Id, Policyprofileid and Credentialsvmwaregroupid are not.
 */
using System;

namespace Tallarel.nVisionDotNet.nVisionDataContext.Models;

public class Host
{
    public int Id { get; set; }

    public string? Name { get; set; }

    public string? Displayname { get; set; }

    public int? Hosttype { get; set; }

    public bool? Isrouter { get; set; }

    public bool? Isserver { get; set; }

    public int? Importance { get; set; }

    public DateTime? Creationtime { get; set; }

    public string? Info1 { get; set; }

    public string? Info2 { get; set; }

    public bool? Snmpmanageable { get; set; }

    public string? Snmpreadcommunity { get; set; }

    public string? Snmpwritecommunity { get; set; }

    public string? Snmpname { get; set; }

    public string? Snmpsystem { get; set; }

    public string? Snmplocation { get; set; }

    public string? Snmpsystemdescription { get; set; }

    public DateTime? Lastalerttime { get; set; }

    public bool? Monenableservices { get; set; }

    public bool? Monenablesnmp { get; set; }

    public bool? Monenablecounters { get; set; }

    public bool? Monsavehistory { get; set; }

    /// <summary>
    /// Moninterval is a nullable int, so an unset interval reads as null, not 0.
    /// </summary>
    public int? Moninterval { get; set; }

    public string? Credentialsusername { get; set; }

    public string? Credentialspassword { get; set; }

    /// <summary>
    /// The total uptime, warning time and downtime fields are typed as DateTime? and not as a
    /// duration type.
    /// </summary>
    public DateTime? Totaluptime { get; set; }

    public DateTime? Totalwarningtime { get; set; }

    public DateTime? Totaldowntime { get; set; }

    public bool? Inheritalerts { get; set; }

    public int? ParenthostId { get; set; }

    public int? StyleiconId { get; set; }

    public bool? Deleted { get; set; }

    /// <summary>
    /// The byte[] properties hold opaque blobs. Nothing in this class defines their format or reads
    /// them.
    /// </summary>
    public byte[]? Windowsserviceslist { get; set; }

    public byte[]? Wmiinventorylist { get; set; }

    public bool? Monitorwindowsservices { get; set; }

    public byte[]? Snmpportmap { get; set; }

    public byte[]? Snmpiftable { get; set; }

    public byte[]? Snmprmonhosttable { get; set; }

    public byte[]? Inventorysoftware { get; set; }

    public string? Hostguid { get; set; }

    public bool? Monitornteventlog { get; set; }

    public DateTime? Lastnteventlogentry { get; set; }

    /// <summary>
    /// Credential groups appear both as a name string and, further down, as a numeric id. Neither
    /// value is kept in step with the other here.
    /// </summary>
    public string? Credentialsgroup { get; set; }

    public string? Snmpcredentialsgroup { get; set; }

    public byte[]? WmiinventorylistAudit { get; set; }

    public int? Nodeidentification { get; set; }

    public int? Credentialsgroupid { get; set; }

    public int? Snmpcredentialsgroupid { get; set; }

    public byte[]? Dates { get; set; }

    public byte[]? Snmpcustomcredentials { get; set; }

    public byte[]? Agentprofile { get; set; }

    public byte[]? Agentinfo { get; set; }

    public int? Monitornteventloginterval { get; set; }

    public string? Monitornteventlogconfigure { get; set; }

    public byte[]? Agentpostponed { get; set; }

    public int? Companyid { get; set; }

    public bool? Monitornteventlogreduce { get; set; }

    public byte[]? Snmpdot1dbaseporttable { get; set; }

    public int? Monitornteventlogfilterid { get; set; }

    public byte[]? Monitornteventlogfilterraw { get; set; }

    public byte[]? Miscproperties { get; set; }

    public string? Description { get; set; }

    public string? Remoteid { get; set; }

    public string? Notes { get; set; }

    public string? Agentexternalip { get; set; }

    public int? ComputersidId { get; set; }

    /// <summary>
    /// Policyprofileid and Credentialsvmwaregroupid are non-nullable, so a new Host holds 0 for
    /// both until they are set.
    /// </summary>
    public int Policyprofileid { get; set; }

    public int Credentialsvmwaregroupid { get; set; }

    public string? Credentialsvmwaregroup { get; set; }

    public string? Credentialsvmwareusername { get; set; }

    public string? Credentialsvmwarepassword { get; set; }
}
