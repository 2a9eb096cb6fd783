/*
 * Builds, without running it, a query that starts at one host row and joins four other tables to
 * it. Each join uses from with DefaultIfEmpty, which is a left join: a missing address, company,
 * host type or inventory row leaves its fields empty rather than dropping the host. An unknown id
 * yields an empty sequence. A join that matches more than one row, such as two primary addresses,
 * yields one DeviceDetails per combination.
 */
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices.Models.Responses;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Devices;

public sealed partial class DeviceDbService
{
    /// <summary>
    /// One device of nVision's host table with its primary address, its department (company), its
    /// host type and its hardware inventory row (the one that is not an edit version); missing
    /// values read as empty.
    /// </summary>
    public IQueryable<DeviceDetails> GetDeviceDetailsByIdQuery(int id)
        => from host in _dbContext.Hosts
           where host.Id == id
           from address in _dbContext.Addresses.Where(a => a.HostId == host.Id && a.Isprimary == true).DefaultIfEmpty()
           from company in _dbContext.Companies.Where(c => c.Companyid == host.Companyid).DefaultIfEmpty()
           from hostType in _dbContext.Hosttypes.Where(t => t.Typeid == host.Hosttype).DefaultIfEmpty()
           from hw in _dbContext.Hardwareinventories.Where(h => h.Nodeid == host.Id && h.Editversion != true).DefaultIfEmpty()
           select new DeviceDetails
           {
               // String fields that read as null, whether the join found no row or the column is
               // null, become "". The processor and monitor numbers have no fallback and pass
               // through as read. Isprimary == true skips addresses with a null flag. Editversion
               // != true keeps inventory rows where the flag is false or null.
               Id = host.Id,
               Name = host.Name ?? "",
               FriendlyName = host.Displayname ?? "",
               Dns = address.Dnsname ?? "",
               IpAddress = address.Ipaddress ?? "",
               Icon = hostType.Name ?? "",
               DepartmentName = company.Name ?? "",
               OperatingSystemName = hw.Operatingsystemname ?? "",
               OperatingSystemVersion = hw.Operatingsystemversion ?? "",
               OperatingSystemServicePack = hw.Operatingsystemservicepack ?? "",
               OperatingSystemSerialNumber = hw.Operatingsystemserialnumber ?? "",
               ComputerModel = hw.Computermodel ?? "",
               MotherboardManufacturer = hw.Motherboardmanufacturer ?? "",
               MotherboardProduct = hw.Motherboardproduct ?? "",
               ProcessorName = hw.Processorname ?? "",
               ProcessorRateMhz = hw.Processorrate,
               ProcessorInstance = hw.Processorinstance,
               ProcessorCorePerInstance = hw.Processorcoreperinstance,
               NetworkAdapterNames = hw.Networkadapternames ?? "",
               SoundDevicesNames = hw.Sounddevicesnames ?? "",
               MonitorTypes = hw.Monitortypes ?? "",
               MonitorCount = hw.Monitorcount,
               VideoControllerNames = hw.Videocontrollernames ?? "",
               LocalPrinterNames = hw.Localprinternames ?? ""
           };
}
