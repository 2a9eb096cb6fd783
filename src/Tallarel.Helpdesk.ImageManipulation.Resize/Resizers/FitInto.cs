using System.Drawing;

namespace Tallarel.Helpdesk.ImageManipulation.Resize.Resizers
{
    /// <summary>
    /// Returns dimensions of an image that fits into the frame given by the given size. The frame is
    /// chosen based on the given dimensions - image aspect ratio strategy. Aspect ratio is preserved.
    /// </summary>
    public class FitInto : AResizer
    {
        /// <summary>
        /// Returns either the exact dimensions of the image being processed or calculates a smaller one,  depending on
        /// the chosen dimensions - image aspect ratio strategy, respectively.
        /// </summary>
        /// <param name="original">Dimensions of the original source image.</param>
        /// <param name="expected">Desired dimensions the image should be resized to.</param>
        /// <returns>Dimensions of either the exact dimensions of the image being processed or a smaller one,
        /// respecting the aspect ratio of the original image.
        /// </returns>
        protected override Size GetThumbnailSize(Size original, Size expected)
        {
            // Both ratios need positive heights; a zero height yields infinity or NaN and an
            // unpredictable branch.
            var originalAspectRatio = (double)original.Width / (double)original.Height;
            var expectedAspectRatio = expected.Width / (double)expected.Height;

            Size thumbnailSize;
            // The matched side is the width when the original is relatively wider, so the height
            // stays inside the frame.
            if (originalAspectRatio >= expectedAspectRatio) // original image is wider
            {
                var width = expected.Width;
                // Example: 400x200 into 100x100 gives width 100 and height 200*100/400 = 50, so
                // 100x50 fits inside.
                var height = (double)original.Height * expected.Width / original.Width;
                // Truncation can shrink the computed side by under a pixel, and to zero for
                // extreme ratios.
                thumbnailSize = new Size(width, (int)height);
            }
            else // original image is taller
            {
                var height = expected.Height;
                var width = (double)original.Width * expected.Height / original.Height;
                thumbnailSize = new Size((int)width, height);
            }

            return thumbnailSize;
        }
    }
}
