/*
 * Scaled image data with its width and height, linked both to its own file and to the original
 * file.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class Thumbnail
	{
		public byte[] Data { get; set; }

		public Guid FileId { get; set; }

		public int Height { get; set; }

		public Guid OriginalFileId { get; set; }

		public int Width { get; set; }
	}
}
