/*
 * Serves stored files over HTTP: deleting them, returning their content raw or as base64,
 * returning their metadata, and uploading a single file sent as a Data URI or plain base64 text.
 * Both content routes go through PrepareResponse. It obtains the bytes via GetData, which first
 * follows a TargetFile link and then picks either the full content or a thumbnail of the requested
 * size. PrepareResponse then sets the content type and disposition from the file. Uploads are
 * decoded by the nested DataUriOrBase64Decoder and added through the repository, and each write
 * ends with a unit-of-work save.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Http;
using System.Web.Http.Results;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.RestApi.Attributes;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources.Files;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;
using NSwag.Annotations;
using ArgumentException = Tallarel.nVision.Web.Exceptions.ArgumentExceptions;

namespace Tallarel.Helpdesk.RestApi.Controllers
{
    [RoutePrefix("files")]
    [ConnectProMode]
    public class FilesController : ApiController
    {
        private readonly IFileRepository _fileRepository;
        private readonly IFileDeletionPolicy _fileDeletionPolicy;
        private readonly IPresenterFacade _presenter;
        private readonly IUnitOfWork _unitOfWork;
        
        public FilesController(
            IFileRepository fileRepository,
            IFileDeletionPolicy fileDeletionPolicy,
            IUnitOfWork unitOfWork,
            IPresenterFacade presenter)
        {
            _fileRepository = fileRepository;
            _fileDeletionPolicy = fileDeletionPolicy;
            _unitOfWork = unitOfWork;
            _presenter = presenter;
        }

        [HttpDelete]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin, UserRoleHd.EndUser)]
        [SwaggerResponse(System.Net.HttpStatusCode.NoContent, null)]
        public IHttpActionResult DeleteFile([FromUri]GetFile model)
        {
            // Only end users face the deletion policy; agents and admins delete without it, and
            // the file is loaded just to feed the policy.
            if(this.RequireAuthentication().User.UserRoleHd == UserRoleHd.EndUser)
            {
                var file = _fileRepository.Get(model.Id);

                if(!_fileDeletionPolicy.CanBeDeletedByEndUser(file))
                {
                    return StatusCode(System.Net.HttpStatusCode.Forbidden);
                }
            }
            
            // The repository change is committed only by the following SaveChanges.
            _fileRepository.Purge(model.Id);
            _unitOfWork.SaveChanges();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        [HttpGet]
        [Route("{id}/content")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin, UserRoleHd.EndUser)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(byte[]))]
        public IHttpActionResult GetFileContent([FromUri]GetFile requestModel)
        {
            // Size and Format from the request choose a thumbnail and the encoding; see
            // PrepareResponse.
            var file = _fileRepository.Get(requestModel.Id);
            
            return PrepareResponse(file, requestModel.Size, requestModel.Format);
        }

        [HttpGet]
        [Route("{id}/{fileName}")]
        public IHttpActionResult GetFile([FromUri]GetFile requestModel)
        {
            var file = _fileRepository.Get(requestModel.Id);
            
            // This route has no role attribute; the fileName segment must equal the stored name
            // after SanitizeFileName, otherwise a not-found for the id is thrown, so a right id
            // with a wrong name behaves like a missing file.
            Require.IsTrue(file.Name.SanitizeFileName() == requestModel.FileName, 
                () => new NotFoundException<DomainModel.Files.File>(requestModel.Id)
                );      
            
            return PrepareResponse(file, requestModel.Size, requestModel.Format);
        }

        [HttpGet]
        [Route("{id}")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin, UserRoleHd.EndUser)]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, typeof(RestModels.Resources.Files.File))]
        public IHttpActionResult GetFileById([FromUri]Guid id)
        {
            var file = _fileRepository.Get(id);

            return Ok(_presenter.Present<DomainModel.Files.File, RestModels.Resources.Files.File>(file));
        }

        /// <summary>
        /// Upload a single file. 
        /// The body can include either a Data URI or Base64 encoded data.
        /// </summary>
        [HttpPost]
        [Route("single")]
        [TallarelAuthorize(UserRoleHd.Agent, UserRoleHd.Admin, UserRoleHd.EndUser)]
        [SwaggerResponse(System.Net.HttpStatusCode.Created, typeof(RestModels.Resources.Files.File))]
        public IHttpActionResult PostFile([FromBody]NewSingleFile model)
        {
            // A blank name, or data matching neither format, throws before anything is added or
            // saved.
            var file = AddFileFromBase64(model.Name, model.Data);
            _unitOfWork.SaveChanges();
            
            return Content(System.Net.HttpStatusCode.Created, _presenter.Present<DomainModel.Files.File, RestModels.Resources.Files.File>(file));
        }
        
        private DomainModel.Files.File AddFile(HttpContent httpContent)
        {
            var data = httpContent.ReadAsByteArrayAsync().Result;
            var fileName = httpContent.Headers.ContentDisposition.FileName.Trim('"');
            
            return _fileRepository.Add(fileName, data);
        }
        
        private DomainModel.Files.File AddFileFromBase64(string fileName, string dataAsBase64)
        {
            Require.IsTrue(!string.IsNullOrWhiteSpace(fileName), () => new ArgumentException<string>("File name is empty"));
       
            var decoder = new DataUriOrBase64Decoder(dataAsBase64);
            
            using (var ms = decoder.DataStream)
            {
                // Copies the decoded bytes out; the using then disposes the stream that DataStream
                // created.
                var data = ReadBytes(ms);
                return _fileRepository.Add(fileName, data);
            }
        }

        private Thumbnail FindThumbnail(ImageFile imgFile, ImageSize expectedSize)
        {
            // Null means the caller's `as ImageFile` cast failed, so a size was requested for a
            // non-image; this is an argument error, not a not-found.
            if (imgFile == null)
            {
                throw new ArgumentException<ImageSize>("Cannot get thumbnail for non-image");
            }
            
            // No match yields null and then a not-found; two thumbnails with the same width and
            // height make SingleOrDefault throw.
            var thumbnail = imgFile.Thumbnails.SingleOrDefault(
                t => t.Width == expectedSize.Width && t.Height == expectedSize.Height
            );

            Require.NotEmpty(thumbnail, () => new NotFoundException<Thumbnail>());

            return thumbnail;
        }

        private byte[] GetData(DomainModel.Files.File file, ImageSize? requestedSize)
        {
            // A file with a TargetFileId returns its target's data with the same requested size,
            // recursively, so a chain of links resolves to the last file.
            if (file.TargetFileId.HasValue)
            {
                return GetData(file.TargetFile, requestedSize);
            }

            // No size means full content; any size means a thumbnail lookup, even one equal to the
            // original dimensions.
            if (!requestedSize.HasValue)
            {
                return file.Content.Data;
            }

            return FindThumbnail(file as ImageFile, requestedSize.Value).Data;
        }

        private IHttpActionResult PrepareResponse(DomainModel.Files.File file, ImageSize? requestedSize, FileFormat format)
        {
            var data = GetData(file, requestedSize);
            var response = Request.CreateResponse();
            
            switch(format)
            {
                // Base64 is sent as UTF-8 text whose media type is replaced by the stored content
                // type, keeping the charset; every other format streams the raw bytes.
                case FileFormat.Base64:
                    response.Content = new StringContent(Convert.ToBase64String(data), Encoding.UTF8);
                    response.Content.Headers.ContentType.MediaType = file.ContentType;
                    break;
                default:
                    response.Content = new StreamContent(new MemoryStream(data));
                    response.Content.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType);
                    break;
            }

            // Images are shown inline and everything else is offered as a download; the prefix
            // test is case-sensitive.
            response.Content.Headers.ContentDisposition = file.ContentType.StartsWith("image/")
                ? new ContentDispositionHeaderValue("inline")
                : new ContentDispositionHeaderValue("attachment");
                
            return new ResponseMessageResult(response);
        }

        private byte[] ReadBytes(Stream stream)
        {
            // Sizes the buffer from Length and does one Read; for the decoder's MemoryStream that
            // single call returns all bytes.
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            return bytes;
        }

        private class DataUriOrBase64Decoder
        {
            /// <summary>
            /// Anchored at both ends, so the whole string must be base64 in groups of four with
            /// optional padding: "QUJD" and "QUI=" match, while "QUJ" or text with line breaks does
            /// not.
            /// </summary>
            private readonly Regex _regexBase64 = new Regex("^([A-Za-z0-9+/]{4})*([A-Za-z0-9+/]{4}|[A-Za-z0-9+/]{3}=|[A-Za-z0-9+/]{2}==)$");
            /// <summary>
            /// Not anchored, so a Data URI anywhere in the text matches; for
            /// "data:image/png;base64,AAAA" mime is image/png and data is AAAA, and the encoding
            /// word is captured but never checked.
            /// </summary>
            private readonly Regex _regexDataUri = new Regex(@"data:(?<mime>[\w/\-\.]+);(?<charset>[\w\-=]+;)*(?<encoding>\w+),(?<data>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            private readonly string _data;

            public DataUriOrBase64Decoder(string data)
            {
                // Validation happens up front, so later decoding can only fail when a Data URI's
                // payload is not valid base64.
                Require.IsTrue(IsBase64(data) || IsDataUri(data), () => new ArgumentException<string>("Is not Data URI or Base64 data"));
                _data = data;
            }
            
            public string ContentType => GetContentType();
            public Stream DataStream => GetMemoryStream();
            
            private string GetContentType() => IsDataUri(_data) ? ParseDataUri().Item1 : "application/octet-stream";
            
            private MemoryStream GetMemoryStream()
            {
                // A Data URI's payload is decoded, otherwise the whole string; each DataStream
                // access builds a new stream.
                return new MemoryStream(Convert.FromBase64String(IsDataUri(_data) ? ParseDataUri().Item2 : _data));
            }

            private bool IsBase64(string data) => _regexBase64.IsMatch(data);
            private bool IsDataUri(string data) => _regexDataUri.IsMatch(data);

            private Tuple<string, string> ParseDataUri()
            {
                // The pattern is matched again on every call; nothing is cached.
                var result = _regexDataUri.Match(_data);

                var mime = result.Groups["mime"].Value;
                var data = result.Groups["data"].Value;

                return new Tuple<string, string>(mime, data);
            }
        }
    }
}
