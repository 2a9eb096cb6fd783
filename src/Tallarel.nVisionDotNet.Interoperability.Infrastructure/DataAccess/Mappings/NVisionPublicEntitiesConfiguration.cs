/*
 * Maps five entity classes (Address, Company, Hardwareinventory, Host, Hosttype) onto existing
 * tables in the PostgreSQL "public" schema through one extension method on EF Core's ModelBuilder.
 * Each Entity<T> block sets the table, primary key, indexes and an explicit column name for every
 * mapped property, plus database defaults for some columns. Every table is marked as excluded from
 * migrations, so EF Core reads and writes these tables but never creates or alters them. This
 * method declares no foreign keys, so columns such as HostId or Companyid are plain scalar columns
 * here.
 */
using Tallarel.nVisionDotNet.nVisionDataContext.Models;
using Host = Tallarel.nVisionDotNet.nVisionDataContext.Models.Host;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

/// <summary>
/// Static and non-generic, as C# requires for a class that holds extension methods.
/// </summary>
public static class NVisionPublicEntitiesConfiguration
{
  /// <summary>
  /// Adds the five mappings to the builder it is called on; calling it adds configuration for these
  /// entities and changes no other part of the model.
  /// </summary>
  public static void ConfigureNVisionPublicEntities(this ModelBuilder modelBuilder)
  {
    modelBuilder.Entity<Address>(entity =>
    {
      // Naming the schema explicitly keeps these tables in "public" even if the context sets a
      // different default schema.
      entity.ToTable("addresses", "public");

      // Migrations will emit no create, alter or drop for this table, so a mismatch between this
      // mapping and the real table only shows up as a failing SQL statement at run time.
      entity.Metadata.SetIsTableExcludedFromMigrations(true);

      // The constraint name matters only for schema generation; with migrations excluded it just
      // records the name the existing table uses.
      entity.HasKey(e => e.Id).HasName("addresses_pkey");

      // Index declarations here create nothing in the database, because the table is excluded from
      // migrations, and EF Core does not use them to shape queries.
      entity.HasIndex(e => e.Deleted, "addresses_idx_deleted");

      entity.HasIndex(e => e.Dnsname, "addresses_idx_dnsname");

      entity.HasIndex(e => e.HostId, "addresses_idx_host_id");

      entity.HasIndex(e => e.Ipaddress, "addresses_idx_ipaddress");

      entity.HasIndex(e => e.Macaddresshex, "addresses_idx_macaddresshex");

      // Npgsql quotes identifiers, and PostgreSQL treats quoted names case-sensitively, so without
      // these lowercase names EF would query "Id" and fail to find the column.
      entity.Property(e => e.Id).HasColumnName("id");
      // The default is PostgreSQL SQL evaluated by the database: when the property holds its CLR
      // default on insert, EF leaves the column out and the row gets an empty string.
      entity.Property(e => e.Alias).HasDefaultValueSql("''::text").HasColumnName("alias");
      // If CounterinId is a non-nullable int, a new Address with CounterinId = 0 looks unset to
      // EF, so the column is omitted and the row stores -1; 0 cannot be inserted this way.
      entity.Property(e => e.CounterinId).HasDefaultValueSql("'-1'::integer").HasColumnName("counterin_id");
      entity.Property(e => e.CounteroutId).HasDefaultValueSql("'-1'::integer").HasColumnName("counterout_id");
      entity.Property(e => e.Deleted).HasColumnName("deleted");
      entity.Property(e => e.Dnsname).HasColumnName("dnsname");
      entity.Property(e => e.Dnsresolved).HasColumnName("dnsresolved");
      entity.Property(e => e.Fdescription).HasColumnName("fdescription");
      entity.Property(e => e.HostId).HasColumnName("host_id");
      entity.Property(e => e.Iftableindex).HasDefaultValueSql("'-1'::integer").HasColumnName("iftableindex");
      // The literal must be a long (0L) to match the property type; since it equals the CLR
      // default, an unset value and an explicit 0 both end up as 0.
      entity.Property(e => e.Incomingbytessum).HasDefaultValue(0L).HasColumnName("incomingbytessum");
      entity.Property(e => e.Ipaddress).HasColumnName("ipaddress");
      entity.Property(e => e.Isprimary).HasColumnName("isprimary");
      // The column keeps no offset, so a DateTime read back carries no time zone and all callers
      // must agree on which zone they write.
      entity.Property(e => e.Lastidentificationtime).HasColumnType("timestamp without time zone").HasColumnName("lastidentificationtime");
      entity.Property(e => e.Macaddresshex).HasColumnName("macaddresshex");
      entity.Property(e => e.NetworkId).HasColumnName("network_id");
      entity.Property(e => e.Nicbrand).HasColumnName("nicbrand");
      // Same insert rule with a constant: if Operationalstatus is a non-nullable int left at 0, EF
      // omits it and the database stores 4.
      entity.Property(e => e.Operationalstatus).HasDefaultValue(4).HasColumnName("operationalstatus");
      entity.Property(e => e.Outgoingbytessum).HasDefaultValue(0L).HasColumnName("outgoingbytessum");
      entity.Property(e => e.Remoteid).HasColumnName("remoteid");
      entity.Property(e => e.Snmpmanageable).HasColumnName("snmpmanageable");
      entity.Property(e => e.Speed).HasColumnName("speed");
      entity.Property(e => e.Status).HasColumnName("status");
    });

    // Company uses Companyid, not Id, as its key, so the HasKey call below is what makes it the
    // key.
    modelBuilder.Entity<Company>(entity =>
    {
      entity.ToTable("companies", "public");

      entity.Metadata.SetIsTableExcludedFromMigrations(true);

      entity.HasKey(e => e.Companyid).HasName("companies_pkey");

      // Mirrors a uniqueness constraint in the database: a second Company whose Guid matches an
      // existing one, ignoring case because the column is citext, fails on SaveChanges.
      entity.HasIndex(e => e.Guid, "companies_guid_key").IsUnique();

      // A second, non-unique index on the same Guid column; EF Core accepts it because the two
      // indexes have different names.
      entity.HasIndex(e => e.Guid, "companies_idx_guid");

      entity.HasIndex(e => e.Mapid, "companies_idx_mapid");

      entity.HasIndex(e => e.Name, "companies_idx_name");

      entity.Property(e => e.Companyid).HasColumnName("companyid");
      entity.Property(e => e.Description).HasColumnName("description");
      // citext is a PostgreSQL extension type that compares text case-insensitively; the extension
      // must already exist in the database, because nothing here installs it.
      entity.Property(e => e.Guid).HasColumnType("citext").HasColumnName("guid");
      entity.Property(e => e.Mapid).HasColumnName("mapid");
      entity.Property(e => e.Name).HasColumnType("citext").HasColumnName("name");
      entity.Property(e => e.Parentcompanyid).HasColumnName("parentcompanyid");
    });

    // Hardware inventory rows are linked to nodes only through the Nodeid column; no navigation or
    // foreign key is configured for it here.
    modelBuilder.Entity<Hardwareinventory>(entity =>
    {
      entity.ToTable("hardwareinventory", "public");

      entity.Metadata.SetIsTableExcludedFromMigrations(true);

      entity.HasKey(e => e.Hardwareinventoryid).HasName("hardwareinventory_pkey");

      entity.HasIndex(e => e.Editversion, "hardwareinventory_idx_editversion");

      entity.HasIndex(e => e.Nodeid, "hardwareinventory_idx_nodeid");

      entity.Property(e => e.Hardwareinventoryid).HasColumnName("hardwareinventoryid");
      entity.Property(e => e.Biosreleasedate).HasColumnName("biosreleasedate");
      entity.Property(e => e.Cdromcount).HasColumnName("cdromcount");
      entity.Property(e => e.Cdromtype).HasColumnName("cdromtype");
      entity.Property(e => e.Computermodel).HasColumnName("computermodel");
      entity.Property(e => e.Computermodelserialno).HasColumnName("computermodelserialno");
      entity.Property(e => e.Computersystemtype).HasColumnName("computersystemtype");
      entity.Property(e => e.Detailsxml).HasColumnName("detailsxml");
      // The default equals the CLR default for bool, so an unset and an explicit false both store
      // false.
      entity.Property(e => e.Editversion).HasDefaultValue(false).HasColumnName("editversion");
      entity.Property(e => e.Floppydrivecount).HasColumnName("floppydrivecount");
      entity.Property(e => e.Harddrivesavailablesize).HasColumnName("harddrivesavailablesize");
      entity.Property(e => e.Harddrivescount).HasColumnName("harddrivescount");
      entity.Property(e => e.Harddrivesmaxavailablesize).HasColumnName("harddrivesmaxavailablesize");
      entity.Property(e => e.Harddrivesmaxsize).HasColumnName("harddrivesmaxsize");
      entity.Property(e => e.Harddrivesminavailablesize).HasColumnName("harddrivesminavailablesize");
      entity.Property(e => e.Harddrivesminsize).HasColumnName("harddrivesminsize");
      entity.Property(e => e.Harddrivesnames).HasColumnName("harddrivesnames");
      entity.Property(e => e.Harddrivesserialno).HasColumnName("harddrivesserialno");
      entity.Property(e => e.Harddrivessize).HasColumnName("harddrivessize");
      entity.Property(e => e.Localprinternames).HasColumnName("localprinternames");
      entity.Property(e => e.Localprinterserialno).HasColumnName("localprinterserialno");
      entity.Property(e => e.Memoryavailable).HasColumnName("memoryavailable");
      entity.Property(e => e.Memorytotal).HasColumnName("memorytotal");
      // Stored without time zone like the other timestamp columns, so the same zone agreement
      // applies.
      entity.Property(e => e.Modified).HasColumnType("timestamp without time zone").HasColumnName("modified");
      entity.Property(e => e.Monitorcount).HasColumnName("monitorcount");
      entity.Property(e => e.Monitorresolution).HasColumnName("monitorresolution");
      entity.Property(e => e.Monitorserialno).HasColumnName("monitorserialno");
      entity.Property(e => e.Monitortypes).HasColumnName("monitortypes");
      entity.Property(e => e.Motherboardmanufacturer).HasColumnName("motherboardmanufacturer");
      // Only this column of the inventory table is citext; filters on the other text columns stay
      // case-sensitive in the database.
      entity.Property(e => e.Motherboardproduct).HasColumnType("citext").HasColumnName("motherboardproduct");
      entity.Property(e => e.Motherboardserialno).HasColumnName("motherboardserialno");
      entity.Property(e => e.Networkadaptercount).HasColumnName("networkadaptercount");
      entity.Property(e => e.Networkadapternames).HasColumnName("networkadapternames");
      entity.Property(e => e.Nodeid).HasColumnName("nodeid");
      entity.Property(e => e.Operatingsystemname).HasColumnName("operatingsystemname");
      entity.Property(e => e.Operatingsystemserialnumber).HasColumnName("operatingsystemserialnumber");
      entity.Property(e => e.Operatingsystemservicepack).HasColumnName("operatingsystemservicepack");
      entity.Property(e => e.Operatingsystemversion).HasColumnName("operatingsystemversion");
      entity.Property(e => e.Otherhavewifi).HasDefaultValue(false).HasColumnName("otherhavewifi");
      entity.Property(e => e.Otherismobile).HasDefaultValue(false).HasColumnName("otherismobile");
      entity.Property(e => e.Otherpartitionscount).HasColumnName("otherpartitionscount");
      entity.Property(e => e.Otherpartitionstotalfreespace).HasColumnName("otherpartitionstotalfreespace");
      entity.Property(e => e.Otherpartitionstotalsize).HasColumnName("otherpartitionstotalsize");
      entity.Property(e => e.Otherpartitionstotalunusedsize).HasColumnName("otherpartitionstotalunusedsize");
      entity.Property(e => e.Processorcoreperinstance).HasColumnName("processorcoreperinstance");
      entity.Property(e => e.Processorinstance).HasColumnName("processorinstance");
      entity.Property(e => e.Processorisht).HasDefaultValue(false).HasColumnName("processorisht");
      entity.Property(e => e.Processorname).HasColumnName("processorname");
      entity.Property(e => e.Processorrate).HasColumnName("processorrate");
      entity.Property(e => e.Processorserialno).HasColumnName("processorserialno");
      entity.Property(e => e.Sounddevicesnames).HasColumnName("sounddevicesnames");
      entity.Property(e => e.Systempartitionfreespace).HasColumnName("systempartitionfreespace");
      entity.Property(e => e.Systempartitionsize).HasColumnName("systempartitionsize");
      entity.Property(e => e.Videocontrollernames).HasColumnName("videocontrollernames");
    });

    modelBuilder.Entity<Host>(entity =>
    {
      entity.ToTable("hosts", "public");

      entity.Metadata.SetIsTableExcludedFromMigrations(true);

      entity.HasKey(e => e.Id).HasName("hosts_pkey");

      // A composite index on (companyid, deleted) in that order, matching lookups that filter by
      // company first and then by the deleted flag.
      entity.HasIndex(e => new { e.Companyid, e.Deleted }, "hosts_idx_companyid_deleted");

      entity.HasIndex(e => e.ComputersidId, "hosts_idx_computersid_id");

      entity.HasIndex(e => e.Creationtime, "hosts_idx_creationtime");

      entity.HasIndex(e => e.Deleted, "hosts_idx_deleted");

      entity.Property(e => e.Id).HasColumnName("id");
      entity.Property(e => e.Agentexternalip).HasDefaultValueSql("''::text").HasColumnName("agentexternalip");
      entity.Property(e => e.Agentinfo).HasColumnName("agentinfo");
      entity.Property(e => e.Agentpostponed).HasColumnName("agentpostponed");
      entity.Property(e => e.Agentprofile).HasColumnName("agentprofile");
      entity.Property(e => e.Companyid).HasColumnName("companyid");
      // Indexed above; if ComputersidId is a non-nullable int, inserting 0 stores -1 through the
      // database default, as with the Address counters.
      entity.Property(e => e.ComputersidId).HasDefaultValueSql("'-1'::integer").HasColumnName("computersid_id");
      entity.Property(e => e.Creationtime).HasColumnType("timestamp without time zone").HasColumnName("creationtime");
      entity.Property(e => e.Credentialsgroup).HasColumnName("credentialsgroup");
      entity.Property(e => e.Credentialsgroupid).HasColumnName("credentialsgroupid");
      entity.Property(e => e.Credentialspassword).HasColumnName("credentialspassword");
      entity.Property(e => e.Credentialsusername).HasColumnName("credentialsusername");
      entity.Property(e => e.Credentialsvmwaregroup).HasDefaultValueSql("''::text").HasColumnName("credentialsvmwaregroup");
      // If Credentialsvmwaregroupid is a non-nullable int left at 0 on insert, the database fills
      // in 3.
      entity.Property(e => e.Credentialsvmwaregroupid).HasDefaultValue(3).HasColumnName("credentialsvmwaregroupid");
      entity.Property(e => e.Credentialsvmwarepassword).HasDefaultValueSql("''::text").HasColumnName("credentialsvmwarepassword");
      entity.Property(e => e.Credentialsvmwareusername).HasDefaultValueSql("''::text").HasColumnName("credentialsvmwareusername");
      entity.Property(e => e.Dates).HasColumnName("dates");
      entity.Property(e => e.Deleted).HasColumnName("deleted");
      entity.Property(e => e.Description).HasColumnType("citext").HasColumnName("description");
      entity.Property(e => e.Displayname).HasColumnName("displayname");
      entity.Property(e => e.Hostguid).HasColumnName("hostguid");
      entity.Property(e => e.Hosttype).HasColumnName("hosttype");
      entity.Property(e => e.Importance).HasColumnName("importance");
      entity.Property(e => e.Info1).HasColumnName("info1");
      entity.Property(e => e.Info2).HasColumnName("info2");
      entity.Property(e => e.Inheritalerts).HasColumnName("inheritalerts");
      entity.Property(e => e.Inventorysoftware).HasColumnName("inventorysoftware");
      entity.Property(e => e.Isrouter).HasColumnName("isrouter");
      entity.Property(e => e.Isserver).HasColumnName("isserver");
      entity.Property(e => e.Lastalerttime).HasColumnType("timestamp without time zone").HasColumnName("lastalerttime");
      entity.Property(e => e.Lastnteventlogentry).HasColumnType("timestamp without time zone").HasColumnName("lastnteventlogentry");
      entity.Property(e => e.Miscproperties).HasColumnName("miscproperties");
      entity.Property(e => e.Monenablecounters).HasColumnName("monenablecounters");
      entity.Property(e => e.Monenableservices).HasColumnName("monenableservices");
      entity.Property(e => e.Monenablesnmp).HasColumnName("monenablesnmp");
      entity.Property(e => e.Moninterval).HasColumnName("moninterval");
      entity.Property(e => e.Monitornteventlog).HasDefaultValue(false).HasColumnName("monitornteventlog");
      entity.Property(e => e.Monitornteventlogconfigure).HasColumnName("monitornteventlogconfigure");
      // Same -1 default pattern: an unset non-nullable int becomes -1 in the stored row.
      entity.Property(e => e.Monitornteventlogfilterid).HasDefaultValueSql("'-1'::integer").HasColumnName("monitornteventlogfilterid");
      entity.Property(e => e.Monitornteventlogfilterraw).HasColumnName("monitornteventlogfilterraw");
      // An unset non-nullable int here is stored as 60; to keep 0 it would have to be written by
      // an update after the insert.
      entity.Property(e => e.Monitornteventloginterval).HasDefaultValue(60).HasColumnName("monitornteventloginterval");
      entity.Property(e => e.Monitornteventlogreduce).HasColumnName("monitornteventlogreduce");
      entity.Property(e => e.Monitorwindowsservices).HasDefaultValue(false).HasColumnName("monitorwindowsservices");
      entity.Property(e => e.Monsavehistory).HasColumnName("monsavehistory");
      entity.Property(e => e.Name).HasColumnName("name");
      entity.Property(e => e.Nodeidentification).HasColumnName("nodeidentification");
      entity.Property(e => e.Notes).HasDefaultValueSql("''::text").HasColumnName("notes");
      entity.Property(e => e.ParenthostId).HasColumnName("parenthost_id");
      // The default equals the CLR default, so for a non-nullable int the stored value is 0
      // whether or not it was set.
      entity.Property(e => e.Policyprofileid).HasDefaultValue(0).HasColumnName("policyprofileid");
      entity.Property(e => e.Remoteid).HasColumnName("remoteid");
      entity.Property(e => e.Snmpcredentialsgroup).HasColumnName("snmpcredentialsgroup");
      entity.Property(e => e.Snmpcredentialsgroupid).HasColumnName("snmpcredentialsgroupid");
      entity.Property(e => e.Snmpcustomcredentials).HasColumnName("snmpcustomcredentials");
      entity.Property(e => e.Snmpdot1dbaseporttable).HasColumnName("snmpdot1dbaseporttable");
      entity.Property(e => e.Snmpiftable).HasColumnName("snmpiftable");
      entity.Property(e => e.Snmplocation).HasColumnName("snmplocation");
      entity.Property(e => e.Snmpmanageable).HasColumnName("snmpmanageable");
      entity.Property(e => e.Snmpname).HasColumnName("snmpname");
      entity.Property(e => e.Snmpportmap).HasColumnName("snmpportmap");
      entity.Property(e => e.Snmpreadcommunity).HasColumnName("snmpreadcommunity");
      entity.Property(e => e.Snmprmonhosttable).HasColumnName("snmprmonhosttable");
      entity.Property(e => e.Snmpsystem).HasColumnName("snmpsystem");
      entity.Property(e => e.Snmpsystemdescription).HasColumnName("snmpsystemdescription");
      entity.Property(e => e.Snmpwritecommunity).HasColumnName("snmpwritecommunity");
      entity.Property(e => e.StyleiconId).HasColumnName("styleicon_id");
      // Totaldowntime, Totaluptime and Totalwarningtime are all mapped to timestamp columns, so
      // their properties must hold date-time values, not durations.
      entity.Property(e => e.Totaldowntime).HasColumnType("timestamp without time zone").HasColumnName("totaldowntime");
      entity.Property(e => e.Totaluptime).HasColumnType("timestamp without time zone").HasColumnName("totaluptime");
      entity.Property(e => e.Totalwarningtime).HasColumnType("timestamp without time zone").HasColumnName("totalwarningtime");
      entity.Property(e => e.Windowsserviceslist).HasColumnName("windowsserviceslist");
      entity.Property(e => e.Wmiinventorylist).HasColumnName("wmiinventorylist");
      // The property name does not fold to the column name, so the explicit
      // "wmiinventorylist_audit" is what keeps this column mapped.
      entity.Property(e => e.WmiinventorylistAudit).HasColumnName("wmiinventorylist_audit");
    });

    modelBuilder.Entity<Hosttype>(entity =>
    {
      entity.ToTable("hosttypes", "public");

      entity.Metadata.SetIsTableExcludedFromMigrations(true);

      // Typeid is the key; like the other keys it must match the existing hosttypes_pkey column,
      // since no migration will create it.
      entity.HasKey(e => e.Typeid).HasName("hosttypes_pkey");

      entity.Property(e => e.Typeid).HasColumnName("typeid");
      entity.Property(e => e.Icon).HasColumnName("icon");
      entity.Property(e => e.Name).HasColumnName("name");
    });
  }
}
