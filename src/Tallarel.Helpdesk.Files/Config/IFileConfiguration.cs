/*
 * Exposes the byte limit checked against uploaded content length and the thumbnail sizes built for
 * each image upload.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainCore.File;

namespace Tallarel.Helpdesk.Files.Config
{
    public interface IFileConfiguration
    {
        int FileMaxSize { get; }

        IEnumerable<ImageSize> FileThumbnailSizes { get; }
    }
}
