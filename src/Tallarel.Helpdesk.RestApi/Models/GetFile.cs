/*
 * Parameters for fetching a file by Guid id, with an optional file name and image size; Format is
 * Binary unless set.
 */
using Tallarel.Core.Domain.Model.Rest;
using Tallarel.Helpdesk.DomainCore.File;
using System;

namespace Tallarel.Helpdesk.RestApi.Models
{
    public class GetFile : GetItem<Guid>
    {
        public GetFile()
        {
            Format = FileFormat.Binary;
        }

        public string FileName { get; set; }

        public FileFormat Format { get; set; }

        public ImageSize? Size { get; set; }
    }
}
