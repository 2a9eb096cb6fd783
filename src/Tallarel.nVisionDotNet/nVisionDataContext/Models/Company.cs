/*
 * Data class for a company row. Only Companyid is non-nullable, and Parentcompanyid refers to
 * another company by id only.
 */
using System;

namespace Tallarel.nVisionDotNet.nVisionDataContext.Models;

public class Company
{
    public int Companyid { get; set; }

    public string? Guid { get; set; }

    public string? Name { get; set; }

    public int? Parentcompanyid { get; set; }

    public string? Description { get; set; }

    public int? Mapid { get; set; }
}
