/*
 * Template for resizers: CreateResized asks the subclass for target dimensions, then draws the
 * whole source image into a new bitmap of exactly that size.
 */
using System.Drawing;

namespace Tallarel.Helpdesk.ImageManipulation.Resize.Resizers
{
    public abstract class AResizer : IResizer
    {
        public Image CreateResized(Image originalImage, Size expectedSize)
        {
            var thumbnailSize = GetThumbnailSize(originalImage.Size, expectedSize);
            return GetThumbnailImage(originalImage, thumbnailSize);
        }

        protected abstract Size GetThumbnailSize(Size size, Size expectedSize);

        protected Image GetThumbnailImage(Image img, Size exactSize)
        {
            var resultBmp = new Bitmap(exactSize.Width, exactSize.Height);
            using (var g = Graphics.FromImage(resultBmp))
            {
                // Drawing into the full destination rectangle scales the entire image to exactSize
                // without cropping, so proportions depend only on the size the subclass chose.
                g.DrawImage(img, new Rectangle(0, 0, exactSize.Width, exactSize.Height));
            }
            return resultBmp;
        }
    }
}
