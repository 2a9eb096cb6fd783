/*
 * Defines two file shapes. FileStream pairs a file name with a Guid id and a Guid token. File
 * describes stored content by string id, name, length, content type and a thumbnail flag, each
 * marked [Required].
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Files
{
    public class FileStream
    {
        /// <summary>
        /// File name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// File id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Security token id
        /// </summary>
        public Guid Token { get; set; }
    }

    public class File
    {
        [Required]
        public string Id { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public long ContentLength { get; set; }

        [Required]
        public string ContentType { get; set; }

        [Required]
        public bool HasThumbnails { get; set; }
    }
}
