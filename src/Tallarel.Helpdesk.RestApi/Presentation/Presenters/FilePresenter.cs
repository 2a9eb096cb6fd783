/*
 * Describes a stored file by id, name, content type and length, without any file content.
 */
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.RestApi.Presentation.Attributes;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters
{
    [Presenter(typeof (File))]
    public class FilePresenter : IPresenter<File, RestModels.Resources.File>
    {
        public RestModels.Resources.File Present(File file)
        {
            return new RestModels.Resources.File
            {
                Id = file.Id.ToString(),
                Name = file.Name,
                ContentType = file.ContentType,
                ContentLength = file.ContentLength,
                HasThumbnails = file is ImageFile
            };
        }
    }
}
