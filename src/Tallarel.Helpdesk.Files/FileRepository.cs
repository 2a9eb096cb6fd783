/*
 * Stores, looks up, filters and removes file entities through the file context. On upload it
 * checks the name, size and bytes, then picks an image or a plain file from the MIME mapping of
 * the name. Image uploads get a thumbnail set from ThumbnailBuilder; if that throws, the failure
 * is logged and a plain file is stored instead. Removal leaves files that still have references,
 * and it also removes a target file whose only reference is this one. Added and removed entities
 * are only tracked on the context; nothing here saves them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.Helpdesk.Files.Config;
using Tallarel.Helpdesk.Files.Validation;
using Tallarel.Helpdesk.ImageManipulation.Resize;
using Tallarel.Helpdesk.ImageManipulation.Resize.Resizers;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Core.Domain;
using File = Tallarel.Helpdesk.DomainModel.Files.File;
using MimeTypes = System.Web.MimeMapping;
using Expression_File = System.Linq.Expressions.Expression<System.Func<Tallarel.Helpdesk.DomainModel.Files.File, System.Guid>>;

namespace Tallarel.Helpdesk.Files
{
    public class FileRepository : IFileRepository
    {
        private readonly IFileConfiguration _config;
        private readonly IFileContext _context;
        private readonly ILogger _logger;
        /// <summary>
        /// Default sort key for the filter-based Get, so its result is always an ordered query.
        /// </summary>
        private readonly Expression_File _defaultOrder = file => file.Id;

        public FileRepository(IFileContext context, IFileConfiguration config, ILoggerFactory loggerFactory)
        {
            _context = context;
            _config = config;
            _logger = loggerFactory.Get(null);
        }

        public File Add(string name, byte[] content, bool bypassSizeLimit)
        {
            Require.NotEmpty(name, () => new ArgumentException<string>("FileName cannot be empty"));
            Require.IsTrue(content != null, () => new ArgumentException<Stream>("File content cannot be null"));
            // When bypassSizeLimit is true the FileMaxSize check is skipped, but the content
            // validator below still runs.
            if (!bypassSizeLimit)
            {
                Require.IsTrue(content.Length <= _config.FileMaxSize, () => new ArgumentException<Stream>("FileMaxSize exceeded"));
            }

            // Throws InvalidFileContentException for a blocked extension or mismatched content
            // before any entity is created.
            UploadedFileValidator.EnsureContentIsSafe(name, content);

            var contentType = MimeTypes.GetMimeMapping(name);
            File file = null;
            // The MIME type comes only from the name's extension; e.g. "photo.png" maps to an
            // "image/..." type and takes the thumbnail path.
            if (contentType.StartsWith("image"))
            {
                try
                {
                    file = CreateImageFile(name, content, contentType);
                }
                catch (Exception e)
                {
                    // A thumbnail failure is not fatal: it is logged as a warning and file stays
                    // null, so the branch below stores a plain File without thumbnails.
                    _logger.Warn(e, "Error while creating image file");
                }
            }
            if (file == null)
            {
                file = new File(name, content, contentType);
            }

            // This only attaches the entity to the context set; persisting it is left to whoever
            // saves the context.
            _context.Files.Add(file);

            return file;
        }

        /// <summary>
        /// This explicit implementation is reachable only through IRemovingRepository and follows
        /// the same rules as Purge. A file that still has references is left in place without
        /// error, and Get throws NotFoundException for an unknown id.
        /// </summary>
        void IRemovingRepository<Guid>.Delete(Guid pkey)
        {
            File file = Get(pkey);
            if (file.References != null && file.References.Any())
            {
                return;
            }

            // A target file whose single reference is this file is removed along with it.
            if (file.TargetFileId.HasValue && file.TargetFile.References.Count() == 1)
            {
                _context.Files.Remove(file.TargetFile);
            }

            _context.Files.Remove(file);
        }

        public File Get(Guid pkey)
        {
            // SingleOrDefault throws if more than one row has the id; no match gives null and the
            // NotFoundException below.
            File file = _context.Files.SingleOrDefault(f => f.Id == pkey);
            if (file == null)
            {
                throw new NotFoundException<File>(pkey);
            }
            return file;
        }

        public IOrderedQueryable<File> Get(System.Collections.Generic.IEnumerable<IFilter<File>> filters)
        {
            IQueryable<File> queryable = _context.Files.AsQueryable();
            // Each filter's expression is chained with Where, so the filters combine as AND. A
            // null filter list returns all files, and both cases are ordered by Id.
            return (filters == null ? queryable : filters.Aggregate(queryable, (filtered, filter) => filtered.Where(filter.Filter))).OrderBy(_defaultOrder);
        }

        IQueryable<File> IFilteringRepository<File>.Get(System.Collections.Generic.IEnumerable<System.Linq.Expressions.Expression<System.Func<File, bool>>> filters)
        {
            // Unlike the overload above, this one applies no ordering and needs a non-null filter
            // list, since Aggregate throws on null.
            return filters.Aggregate(_context.Files.AsQueryable(), (current, filter) => current.Where(filter));
        }

        public IQueryable<File> GetAll()
        {
            return _context.Files;
        }

        public File Add(string name, byte[] content)
        {
            return Add(name, content, false);
        }

        /// <summary>
        /// Follows the same removal rules as the explicit Delete: referenced files are kept
        /// silently, and a target referenced only by this file is removed too.
        /// </summary>
        public void Purge(Guid id)
        {
            var file = Get(id);
            if (file.References != null && file.References.Any())
            {
                return;
            }

            if (file.TargetFileId.HasValue && file.TargetFile.References.Count() == 1)
            {
                _context.Files.Remove(file.TargetFile);
            }

            _context.Files.Remove(file);
        }

        private ImageFile CreateImageFile(string name, byte[] content, string contentType)
        {
            // A new builder per upload reads the configured thumbnail sizes at that moment.
            var thumbnailBuilder = new ThumbnailBuilder(_config);
            var file = new ImageFile(name, content, contentType);

            // Each thumbnail returned by the builder is added to the image's Thumbnails
            // collection, so they are stored together with the image.
            foreach (var thumbnail in thumbnailBuilder.Build(file.Id, content))
            {
                file.Thumbnails.Add(thumbnail);
            }

            return file;
        }
    }

    /// <summary>
    /// Feeds the configured thumbnail sizes, with a BiggerOrEqual rule, into a ThumbnailSetCreator
    /// and turns each resized stream into a Thumbnail holding a byte copy.
    /// </summary>
    internal class ThumbnailBuilder
    {
        private readonly ThumbnailSetCreator _thumbnailsImageBuilder;

        public ThumbnailBuilder(IFileConfiguration config)
        {
            _thumbnailsImageBuilder = new ThumbnailSetCreator(config.FileThumbnailSizes.Select(s => (Size)s), new BiggerOrEqual());
        }

        public System.Collections.Generic.List<Thumbnail> Build(Guid imageFileId, byte[] fileContent)
        {
            // Each pair is a size with its resized stream; the stream is copied to bytes and
            // disposed, so no stream outlives the call.
            return _thumbnailsImageBuilder.CreateResized(fileContent).Select(kvp => new Thumbnail(kvp.Key, ReadAndDispose(kvp.Value))).ToList();
        }

        private byte[] ReadAndDispose(Stream content)
        {
            // The buffer spans the stream's full length, so the stream is rewound to its start
            // whenever an earlier write left the position elsewhere.
            var bytes = new byte[content.Length];
            if (content.Position != 0)
            {
                content.Seek(0, SeekOrigin.Begin);
            }
            content.Read(bytes, 0, bytes.Length);
            content.Dispose();
            return bytes;
        }
    }
}
