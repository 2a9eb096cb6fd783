/*
 * Data class for one hardware inventory record per node. It holds operating system, processor,
 * memory, drive, partition, display and device fields as get/set properties. Every property except
 * Hardwareinventoryid is nullable. Sizes are long and most counts are int. Several device lists
 * are single strings rather than collections.
 */
using System;

namespace Tallarel.nVisionDotNet.nVisionDataContext.Models;

public class Hardwareinventory
{
    public int Hardwareinventoryid { get; set; }

    /// <summary>
    /// Nodeid is nullable and has no navigation property, so a record may exist without a linked
    /// node.
    /// </summary>
    public int? Nodeid { get; set; }

    public DateTime? Modified { get; set; }

    public bool? Editversion { get; set; }

    public string? Operatingsystemname { get; set; }

    public string? Operatingsystemversion { get; set; }

    public string? Operatingsystemservicepack { get; set; }

    public string? Operatingsystemserialnumber { get; set; }

    public string? Computermodel { get; set; }

    public string? Computersystemtype { get; set; }

    public string? Computermodelserialno { get; set; }

    public string? Motherboardmanufacturer { get; set; }

    public string? Motherboardserialno { get; set; }

    /// <summary>
    /// Biosreleasedate is kept as a string, not a DateTime, so it is not parsed or validated here.
    /// </summary>
    public string? Biosreleasedate { get; set; }

    public int? Processorinstance { get; set; }

    public int? Processorcoreperinstance { get; set; }

    public int? Processorrate { get; set; }

    public bool? Processorisht { get; set; }

    public string? Processorname { get; set; }

    public string? Processorserialno { get; set; }

    /// <summary>
    /// Memory and drive sizes use long. This keeps byte-sized values well above the int limit of
    /// 2,147,483,647 representable.
    /// </summary>
    public long? Memorytotal { get; set; }

    public long? Memoryavailable { get; set; }

    public int? Floppydrivecount { get; set; }

    public long? Harddrivessize { get; set; }

    public long? Harddrivesavailablesize { get; set; }

    public int? Harddrivescount { get; set; }

    /// <summary>
    /// The min and max size fields store figures across all drives next to the totals. Nothing here
    /// recomputes them from the drive list.
    /// </summary>
    public long? Harddrivesminsize { get; set; }

    public long? Harddrivesminavailablesize { get; set; }

    public long? Harddrivesmaxsize { get; set; }

    public long? Harddrivesmaxavailablesize { get; set; }

    /// <summary>
    /// Serial numbers and names for several drives share one string field. This class defines no
    /// separator format.
    /// </summary>
    public string? Harddrivesserialno { get; set; }

    public string? Harddrivesnames { get; set; }

    public int? Cdromcount { get; set; }

    public int? Monitorcount { get; set; }

    public string? Monitortypes { get; set; }

    public string? Monitorserialno { get; set; }

    public string? Monitorresolution { get; set; }

    public string? Videocontrollernames { get; set; }

    public string? Sounddevicesnames { get; set; }

    public int? Networkadaptercount { get; set; }

    public string? Networkadapternames { get; set; }

    public string? Localprinternames { get; set; }

    public string? Localprinterserialno { get; set; }

    public bool? Otherismobile { get; set; }

    public bool? Otherhavewifi { get; set; }

    /// <summary>
    /// Detailsxml is raw bytes, and no encoding or decoding happens in this class.
    /// </summary>
    public byte[]? Detailsxml { get; set; }

    public string? Cdromtype { get; set; }

    public string? Motherboardproduct { get; set; }

    public long? Systempartitionsize { get; set; }

    public long? Systempartitionfreespace { get; set; }

    /// <summary>
    /// Otherpartitionscount is long, while the other count fields are int.
    /// </summary>
    public long? Otherpartitionscount { get; set; }

    public long? Otherpartitionstotalsize { get; set; }

    public long? Otherpartitionstotalfreespace { get; set; }

    public long? Otherpartitionstotalunusedsize { get; set; }
}
