/*
 * Converts a stored file into the REST file resource, with a sanitized name and a flag telling
 * whether thumbnails can be offered.
 */
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using RestFile = Tallarel.Helpdesk.RestModels.Resources.Files.File;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.FilePresenters
{
    public class FilePresenter : IPresenter<File, RestFile>
    {
        public RestFile Present(File file)
        {
            // Because && binds tighter than ||, this is true for an ImageFile itself, or for a
            // file whose TargetFileId is set and whose TargetFile is an ImageFile.
            var hasThumbnails = file is ImageFile ||  file.TargetFileId != null && file.TargetFile is ImageFile;
            return new RestFile
            {
                Id = file.Id.ToString(),
                Name = FileExtensions.SanitizeFileName(file.Name),
                ContentType = file.ContentType,
                ContentLength = file.ContentLength,
                HasThumbnails = hasThumbnails
            };
        }
    }
}
