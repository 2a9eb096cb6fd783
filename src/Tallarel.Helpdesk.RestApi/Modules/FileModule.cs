/*
 * Stores uploaded files and serves them back under "/files". Uploads arrive either as multipart
 * form files or as a single name plus a base64 or data URI string; both paths turn the input into
 * a byte array, add it through _filerepository, call SaveChanges and answer 201 with presenter
 * resources. Download routes load a file by id and pass it to PrepareResponse, which asks GetData
 * for the original bytes or, through FindThumbnail, a thumbnail of the exact requested size, and
 * writes them as a binary stream or as base64 text. The nested decoder validates and unpacks the
 * single-file string form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Files.Filters;
using Tallarel.Helpdesk.Pagination;
using Tallarel.Helpdesk.RestApi.Exceptions;
using Tallarel.Helpdesk.RestApi.Models;
using Tallarel.Helpdesk.RestApi.Presentation;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.UnitOfWork;
using Nancy;
using Nancy.ModelBinding;
using File = Tallarel.Helpdesk.DomainModel.Files.File;

namespace Tallarel.Helpdesk.RestApi.Modules {
    public class FileModule : NancyModule {
        /// <summary>
        /// Kept so the private upload helpers, called from inside route lambdas, can reach the
        /// repository; it is set once in the constructor.
        /// </summary>
        private IFileRepository _filerepository;

        public FileModule(IFileRepository fileRepository, IUnitOfWork unitOfWork, IPresenterFacade presenter)
            : base("/files") {
            _filerepository = fileRepository;

            Post["/"] = _ => {
                this.RequireAuthentication();

                // An upload with no files is rejected before anything reaches the repository.
                if (!Request.Files.Any())
                    throw new NoFilesReceived();

                // ToArray runs every Add before SaveChanges; a lazy Select would only add the
                // files when they are presented, after the save.
                File[] files = Request.Files.Select(AddFileFromHttpFile).ToArray();
                unitOfWork.SaveChanges();

                List<Resources.File> result = files.Select(presenter.Present<File, Resources.File>).ToList();
                return Response.AsJson(result, HttpStatusCode.Created);
            };

            Post["/single"] = _ => {
                this.RequireAuthentication();

                var newFile = this.Bind<RestModels.New.NewSingleFile>();
                File file = AddFileFromBase64(newFile.Name, newFile.Data);
                unitOfWork.SaveChanges();

                return Response.AsJson(presenter.Present<File, Resources.File>(file))
                    .WithStatusCode(HttpStatusCode.Created);
            };

            // This route carries no RequireAuthentication; the id alone is not enough, because the
            // stored name must equal the {filename} segment exactly (case-sensitive), e.g. a file
            // named report.pdf is found only at /files/{id}/report.pdf, otherwise
            // NotFoundException.
            Get["/{id}/{filename}"] = _ => {
                var requestModel = this.Bind<GetFile>();
                File file = fileRepository.Get(requestModel.Id);
                Require.IsTrue(file.Name == requestModel.FileName, () => new NotFoundException<File>(requestModel.Id));

                return PrepareResponse(file, requestModel.Size, requestModel.Format);
            };

            // Nancy scores a literal segment above a capture, so /files/{id}/content reaches this
            // route and not the {filename} route.
            Get["/{id}/content"] = _ => {
                this.RequireAuthentication();

                var requestModel = this.Bind<GetFile>();
                File file = fileRepository.Get(requestModel.Id);
                return PrepareResponse(file, requestModel.Size, requestModel.Format);
            };

            Get["/{id}"] = _ => {
                this.RequireAuthentication();

                var requestModel = this.Bind<GetFile>();
                File file = fileRepository.Get(requestModel.Id);
                return Response.AsJson(presenter.Present<File, Resources.File>(file));
            };

            Get["/"] = _ => {
                this.RequireAuthentication();

                var params_ = this.Bind<GetCollectionQueryParams<FileSpecification>>();
                // A missing filter passes null to the repository rather than an empty sequence.
                IEnumerable<IFilter<File>> filters = (params_.Filter == null) ? null : params_.Filter.AsEnumerableFilters;
                IQueryable<File> filesQuery = fileRepository.Get(filters);

                var paginatedResult = new PaginationResult<File>(filesQuery, params_.Offset, params_.Limit);
                // The page is cut from the entity query first, and only its items are mapped to
                // resources.
                PaginationResult<Resources.File> resultForVms = paginatedResult.Cast<Resources.File>(presenter.Present<File, Resources.File>);

                return Response.AsJson(resultForVms);
            };

            Delete["/{id}"] = _ => {
                this.RequireAuthentication();

                var requestModel = this.Bind<GetFile>();
                fileRepository.Delete(requestModel.Id);
                unitOfWork.SaveChanges();
                return HttpStatusCode.NoContent;
            };
        }

        /// <summary>
        /// Binary format streams the raw bytes under the file's content type; any other format
        /// sends base64 text and appends ";base64" to the type, e.g. "image/png" becomes
        /// "image/png;base64".
        /// </summary>
        private Response PrepareResponse(File file, ImageSize? requestedSize, FileFormat format) {
            byte[] data = GetData(file, requestedSize);

            if (format == FileFormat.Binary) {
                return Response.FromStream(new MemoryStream(data), file.ContentType);
            }

            return Response.AsText(Convert.ToBase64String(data), file.ContentType + ";base64");
        }

        /// <summary>
        /// With no size requested the original content is returned; otherwise the bytes of a
        /// matching thumbnail.
        /// </summary>
        private byte[] GetData(File file, ImageSize? requestedSize) {
            if (requestedSize == null)
                return file.Content.Data;

            // The as cast yields null for files that are not images, which FindThumbnail rejects.
            Thumbnail thumbnail = FindThumbnail(file as ImageFile, requestedSize.Value);
            return thumbnail.Data;
        }

        private Thumbnail FindThumbnail(ImageFile imgFile, ImageSize expectedSize) {
            if (imgFile == null)
                throw new ArgumentException<ImageSize>("Cannot get thumbnail for non-image");

            // Width and height must both match; SingleOrDefault throws if two thumbnails share
            // that size and yields null if none does.
            Thumbnail thumbnail =
                imgFile.Thumbnails.SingleOrDefault(
                    t => t.Width == expectedSize.Width && t.Height == expectedSize.Height);

            // A null result is turned into a NotFoundException for Thumbnail.
            Require.NotEmpty<NotFoundException<Thumbnail>>(thumbnail);
            return thumbnail;
        }

        /// <summary>
        /// The buffer is sized from stream.Length, so the stream must report its length, and the
        /// bytes are taken in one Read call.
        /// </summary>
        private byte[] ReadBytes(Stream stream) {
            var bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            return bytes;
        }

        private File AddFileFromHttpFile(HttpFile httpFile) {
            byte[] data = ReadBytes(httpFile.Value);
            File createdFile = _filerepository.Add(httpFile.Name, data);

            return createdFile;
        }

        private File AddFileFromBase64(string fileName, string dataAsBase64) {
            // A blank or whitespace-only name is rejected before any decoding.
            Require.IsTrue(!string.IsNullOrWhiteSpace(fileName), () => new ArgumentException<string>("File name is empty"));

            var decoder = new DataUriOrBase64Decoder(dataAsBase64);
            // The using block disposes the decoded stream once its bytes have been copied into the
            // array passed to the repository.
            using(Stream stream = decoder.DataStream) {              
                byte[] data = ReadBytes(stream);
                File file = _filerepository.Add(fileName, data);
                return file;
            }
        }

        /// <summary>
        /// Checks once in the constructor that the input is base64 or a data URI; the properties
        /// then re-parse the stored string on each access, and every DataStream read decodes into a
        /// new MemoryStream.
        /// </summary>
        private class DataUriOrBase64Decoder {
            readonly string _data;

            /// <summary>
            /// The whole string must be groups of four base64 characters, the last group ending in
            /// up to two '=' pads; since a final group is required, an empty string fails, as do
            /// whitespace and line breaks.
            /// </summary>
            readonly Regex _regexBase64 = new Regex("^([A-Za-z0-9+/]{4})*([A-Za-z0-9+/]{4}|[A-Za-z0-9+/]{3}=|[A-Za-z0-9+/]{2}==)$");
            /// <summary>
            /// Matches "data:", a mime type, any number of "name=value;" parameters, an encoding
            /// word, a comma and the payload, e.g. "data:image/png;base64,AAAA" gives mime
            /// image/png and data AAAA; it is not anchored, so it can match inside a longer string.
            /// </summary>
            readonly Regex _regexDataUri = new Regex("data:(?<mime>[\\w/\\-\\.]+);(?<charset>[\\w\\-=]+;)*(?<encoding>\\w+),(?<data>.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            public string ContentType {
                get {
                    return GetContentType();
                }
            }

            public Stream DataStream {
                get {
                    return GetMemoryStream();
                }
            }

            public DataUriOrBase64Decoder(string data) {
                // Input that matches neither pattern throws an ArgumentException here, before any
                // decoding.
                Require.IsTrue(IsBase64(data) || IsDataUri(data), () => new ArgumentException<DataUriOrBase64Decoder>("Is not Data URI or Base64 data"));
                _data = data;
            }

            /// <summary>
            /// Raw base64 carries no type, so it falls back to application/octet-stream.
            /// </summary>
            string GetContentType() {
                if (!IsDataUri(_data)) {
                    return "application/octet-stream";
                }

                return ParseDataUri().Item1;
            }

            MemoryStream GetMemoryStream() {
                // Raw base64 is decoded whole; for a data URI only the payload after the comma is
                // decoded, always as base64 whatever the encoding group says.
                string toConvert = !IsDataUri(_data) ? _data : ParseDataUri().Item2;
                var content = Convert.FromBase64String(toConvert);
                return new MemoryStream(content);
            }

            /// <summary>
            /// Item1 is the mime group and Item2 the payload group.
            /// </summary>
            Tuple<string, string> ParseDataUri() {
                Match parsed = _regexDataUri.Match(_data);

                string contentType = parsed.Groups["mime"].Value;
                string data = parsed.Groups["data"].Value;
                return new Tuple<string, string>(contentType, data);
            }

            bool IsDataUri(string data) {
                return _regexDataUri.IsMatch(data);
            }

            bool IsBase64(string data) {
                return _regexBase64.IsMatch(data);
            }
        }
    }
}
