using System.Drawing;

namespace Tallarel.Helpdesk.ImageManipulation.Resize.Resizers
{
    /// <summary>
    /// Implementations return a new Image the caller owns; the original is left unchanged.
    /// </summary>
    public interface IResizer
    {
        /// <summary>
        /// Resize the given image according to the given size, respecting the image aspect ratio strategy.
        /// </summary>
        /// <param name="originalImage">Original image that should be resized.</param>
        /// <param name="expectedSize">Size that the image should be bound by.</param>
        /// <returns>Resized image cropped according to the strategy.</returns>
        Image CreateResized(Image originalImage, Size expectedSize);
    }
}
