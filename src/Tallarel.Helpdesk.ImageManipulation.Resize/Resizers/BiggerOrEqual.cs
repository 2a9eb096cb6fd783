using System.Drawing;

namespace Tallarel.Helpdesk.ImageManipulation.Resize.Resizers
{
    /// <summary>
    /// Returns dimensions of either equal or bigger image than the given size. One side of the returned image can be
    /// bigger than the frame given by the expected size. Aspect ratio is preserved.
    /// </summary>
    public class BiggerOrEqual : AResizer
    {
        /// <summary>
        /// Returns either the exact dimensions of the image being processed or calculates a bigger one, depending
        /// on the chosen dimensions - image aspect ratio strategy.
        /// </summary>
        /// <param name="original">Dimensions of the original source image.</param>
        /// <param name="expected">Desired dimensions the image should be resized to.</param>
        /// <returns>Dimensions of either the exact dimensions of the image being processed or a bigger one,
        /// respecting the aspect ratio of the original image.
        /// </returns>
        protected override Size GetThumbnailSize(Size original, Size expected)
        {
            // A zero height on either size gives an infinite or NaN ratio, so both heights must be
            // positive.
            var originalAspectRatio = original.Width / (double)original.Height;
            var expectedAspectRatio = expected.Width / (double)expected.Height;

            Size thumbnailSize;
            // The matched side is the height when the original is relatively wider, so the width
            // overflows the frame.
            if (originalAspectRatio >= expectedAspectRatio) // original image is wider
            {
                var height = expected.Height;
                // Example: 400x200 into 100x100 gives height 100 and width 400*100/200 = 200, so
                // 200x100 covers the frame.
                var width = (double)original.Width * expected.Height / original.Height;
                // The cast truncates, so the computed side can be up to one pixel short of the
                // exact proportion.
                thumbnailSize = new Size((int)width, height);
            }
            else // original image is taller
            {
                var width = expected.Width;
                var height = (double)original.Height * expected.Width / original.Width;
                thumbnailSize = new Size(width, (int)height);
            }

            return thumbnailSize;
        }
    }
}
