/*
 * Produces one encoded thumbnail per configured size from a single source image. CreateResized
 * starts one background task per size. Each task decodes the bytes itself, resizes through its
 * IResizer and encodes into a MemoryStream. The method then blocks until every task finishes and
 * maps each size to its stream. The public constructor gives every size the same resizer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tallarel.Helpdesk.ImageManipulation.Resize.Resizers;

namespace Tallarel.Helpdesk.ImageManipulation.Resize
{
    public class ThumbnailSetCreator
    {
        private readonly Dictionary<Size, IResizer> _sizeResizerDictionary;

        /// <summary>
        /// ToDictionary throws ArgumentException on duplicate sizes, so each size may appear only
        /// once.
        /// </summary>
        public ThumbnailSetCreator(IEnumerable<Size> sizes, IResizer resizer) : this(sizes.ToDictionary(
            s => s,
            s => resizer))
        {
        }

        private ThumbnailSetCreator(Dictionary<Size, IResizer> sizeResizerDictionary)
        {
            _sizeResizerDictionary = sizeResizerDictionary;
        }

        public Dictionary<Size, Stream> CreateResized(byte[] originalBytes)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            var tasks = _sizeResizerDictionary.ToDictionary(
                kvp => kvp.Key,
                kvp => CreateResizedAsync(kvp.Value, originalBytes, kvp.Key, cancellationTokenSource));

            var tasksArray = tasks.Values.ToArray();
            // WaitAll rethrows any task failure as an AggregateException, so Result below is read
            // only when every task completed.
            Task.WaitAll(tasksArray);
            return tasks.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.Result);
        }

        private Stream CreateResized(IResizer resizer, byte[] originalBytes, Size expectedSize)
        {
            // Each task decodes its own Image from the shared byte array, which is only read, so
            // no Image object is used by two tasks.
            var originalImage = Image.FromStream(new MemoryStream(originalBytes));
            var thumbnail = resizer.CreateResized(originalImage, expectedSize);

            // The returned stream stays open with its position at the end after Save, so callers
            // own it and must rewind before reading.
            var resultImageStream = new MemoryStream();

            if (IsKnownFormat(originalImage.RawFormat))
            {
                thumbnail.Save(resultImageStream, originalImage.RawFormat);
            }
                // if the source image is not supported, save it as PNG (most robust standard format)
            else
            {
                thumbnail.Save(resultImageStream, ImageFormat.Png);
            }

            thumbnail.Dispose();
            originalImage.Dispose();

            return resultImageStream;
        }

        private Task<Stream> CreateResizedAsync(IResizer resizer,
            byte[] originalBytes,
            Size expectedSize,
            CancellationTokenSource cancellationTokenSource)
        {
            try
            {
                return Task.Run(() => CreateResized(resizer, originalBytes, expectedSize), cancellationTokenSource.Token);
            }
            catch (Exception)
            {
                cancellationTokenSource.Cancel();
                throw;
            }
        }

        /// <summary>
        /// ImageFormat.Equals compares format GUIDs, so only these five built-in formats count as
        /// known.
        /// </summary>
        private bool IsKnownFormat(ImageFormat imageFormat)
        {
            return imageFormat.Equals(ImageFormat.Bmp)
                   || imageFormat.Equals(ImageFormat.Gif)
                   || imageFormat.Equals(ImageFormat.Jpeg)
                   || imageFormat.Equals(ImageFormat.Png)
                   || imageFormat.Equals(ImageFormat.Tiff);
        }
    }
}
