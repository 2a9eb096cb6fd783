/*
 * Declares the entity sets a data context exposes for addresses, companies, hardware inventories,
 * hosts, host types and user device permissions.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Tallarel.nVisionDotNet.nVisionDataContext.Models;
using Host = Tallarel.nVisionDotNet.nVisionDataContext.Models.Host;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.NVisionPublic;

public interface INVisionPublicDbContext
{
    DbSet<Address> Addresses { get; set; }
    DbSet<Company> Companies { get; set; }
    DbSet<Hardwareinventory> Hardwareinventories { get; set; }
    DbSet<Host> Hosts { get; set; }
    DbSet<Hosttype> Hosttypes { get; set; }
    /// <summary>
    /// Unlike the other sets, this one has no setter.
    /// </summary>
    DbSet<UserDevicePermission> UserDevicePermissions { get; }
}
