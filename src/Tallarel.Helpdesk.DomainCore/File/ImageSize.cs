using System.Diagnostics;

namespace Tallarel.Helpdesk.DomainCore.File
{
	/// <summary>
	/// Immutable size with implicit conversions to and from System.Drawing.Size.
	/// </summary>
	[DebuggerDisplay("{Width} x {Height}")]
	public struct ImageSize
	{
		/// <summary>
		/// Image height
		/// </summary>
		public readonly int Height;

		/// <summary>
		/// Image width
		/// </summary>
		public readonly int Width;

		/// <summary>
		/// New instance of <see cref="ImageSize"/> struct
		/// </summary>
		/// <param name="width">Image width</param>
		/// <param name="height">Image height</param>
		public ImageSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// Both conversions copy width and height unchanged. Nothing is scaled or checked.
		/// </summary>
		public static implicit operator ImageSize(System.Drawing.Size size)
		{
			return new ImageSize(size.Width, size.Height);
		}

		public static implicit operator System.Drawing.Size(ImageSize size)
		{
			return new System.Drawing.Size(size.Width, size.Height);
		}
	}
}
