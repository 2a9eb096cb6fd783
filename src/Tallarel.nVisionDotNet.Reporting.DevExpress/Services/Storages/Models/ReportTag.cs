/*
 * Holds the folder ID and optional description read from a report's tag when its layout is saved.
 */
using System;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.Storages.Models
{
    class ReportTag
    {
        public Guid FolderId { get; set; }

        public string? Description { get; set; }
    }
}
