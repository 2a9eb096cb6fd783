/*
 * Data class for a host type, with a Typeid key, a nullable name and an icon stored as raw bytes.
 */
namespace Tallarel.nVisionDotNet.nVisionDataContext.Models;

public class Hosttype
{
    public int Typeid { get; set; }

    public string? Name { get; set; }

    public byte[]? Icon { get; set; }
}
