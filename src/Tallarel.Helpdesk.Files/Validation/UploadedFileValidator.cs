/*
 * Rejects uploads by their name and leading bytes before they are stored. Empty content passes.
 * Otherwise the lowercased extension is checked against a block list, then the bytes are scanned
 * for executable or script markers. For the listed image, PDF, ZIP-based, legacy Office, GZIP, 7Z
 * and RAR extensions, the content must also start with a matching signature. Every rejection
 * throws InvalidFileContentException, and an extension that is in no list passes once the
 * block-list and script checks are done.
 */
using System;
using System.Linq;
using System.Text;
using Tallarel.Helpdesk.Files.Exceptions;

namespace Tallarel.Helpdesk.Files.Validation
{
    internal static class UploadedFileValidator
    {
        public static void EnsureContentIsSafe(string fileName, byte[] content)
        {
            // Null or zero-length content returns with no checks at all, so even an "exe" name is
            // accepted when the content is empty.
            if (content == null || content.Length == 0)
            {
                return;
            }

            var extension = GetNormalizedExtension(fileName);
            if (BlockedExtensions.Contains(extension))
            {
                throw new InvalidFileContentException($"Files with extension '.{extension}' are not allowed");
            }

            // For the free-text extensions only the leading-byte checks run, and the tag and
            // marker scan is skipped.
            bool scanForScriptTags = !FreeTextExtensions.Contains(extension);
            if (LooksLikeExecutableOrScript(content, scanForScriptTags))
            {
                throw new InvalidFileContentException($"Content of '{fileName}' was rejected because it resembles executable or script code");
            }

            if (ImageExtensions.Contains(extension) && !MatchesAnyImageSignature(content))
            {
                throw new InvalidFileContentException($"Content of '{fileName}' does not look like image data");
            }

            if (extension == "pdf" && !StartsWith(content, PdfSignature))
            {
                throw new InvalidFileContentException($"Content of '{fileName}' does not look like PDF data");
            }

            if (ZipContainerExtensions.Contains(extension) && !MatchesAny(content, ZipSignatures))
            {
                throw new InvalidFileContentException($"Content of '{fileName}' does not look like {extension.ToUpperInvariant()} data");
            }

            // A legacy Office name accepts either the compound-document prefix or a ZIP prefix, so
            // a .doc whose content is ZIP-based still passes.
            if (LegacyOfficeExtensions.Contains(extension) &&
                !StartsWith(content, OleCompoundSignature) &&
                !MatchesAny(content, ZipSignatures))
            {
                throw new InvalidFileContentException($"Content of '{fileName}' does not look like a Microsoft Office document");
            }

            if ((extension == "gz" || extension == "gzip") && !StartsWith(content, GzipSignature))
            {
                throw new InvalidFileContentException($"Content of '{fileName}' does not look like GZIP data");
            }

            if (extension == "7z" && !StartsWith(content, SevenZipSignature))
            {
                throw new InvalidFileContentException($"Content of '{fileName}' does not look like 7Z data");
            }

            if (extension == "rar" && !MatchesAny(content, RarSignatures))
            {
                throw new InvalidFileContentException($"Content of '{fileName}' does not look like RAR data");
            }
        }

        private static string GetNormalizedExtension(string fileName)
        {
            // The dot and surrounding whitespace are removed and the result is lowercased; e.g.
            // "Report.PDF " gives "pdf". A name with no extension matches none of the lists.
            return (System.IO.Path.GetExtension(fileName ?? string.Empty) ?? string.Empty)
                .TrimStart('.')
                .Trim()
                .ToLowerInvariant();
        }

        private static bool LooksLikeExecutableOrScript(byte[] content, bool scanForScriptTags)
        {
            // Three fixed leading byte sequences count as executable or script content whatever
            // the extension is and whatever the value of scanForScriptTags.
            if (StartsWith(content, 0x4D, 0x5A))
            {
                return true;
            }

            if (StartsWith(content, 0x7F, 0x45, 0x4C, 0x46))
            {
                return true;
            }

            if (StartsWith(content, 0x23, 0x21))
            {
                return true;
            }

            if (!scanForScriptTags)
            {
                return false;
            }

            // ISO-8859-1 maps every byte to exactly one character, so string indices equal byte
            // offsets and no byte is lost during the search.
            var ascii = Encoding.GetEncoding("ISO-8859-1").GetString(content);
            // The tag match ignores case, so "<SCRIPT" is caught as well.
            if (ScriptTags.Any(tag => ascii.IndexOf(tag, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                return true;
            }

            // The "<%" and "<?" markers are looked for only when the content contains no zero
            // byte.
            if (Array.IndexOf(content, (byte)0x00) < 0)
            {
                if (ascii.IndexOf("<%", StringComparison.Ordinal) >= 0)
                {
                    return true;
                }

                // Every "<?" is checked, and only a case-sensitive "<?xml" is allowed; e.g. "<?xml
                // ...?><?foo" returns true at the second marker, and "<?XML" is rejected.
                int marker = ascii.IndexOf("<?", StringComparison.Ordinal);
                while (marker >= 0)
                {
                    bool isXmlDeclaration = string.CompareOrdinal(ascii, marker, "<?xml", 0, 5) == 0;
                    if (!isXmlDeclaration)
                    {
                        return true;
                    }

                    // Resuming the search at marker + 2 moves past the current "<?", so the loop
                    // always advances and ends.
                    marker = ascii.IndexOf("<?", marker + 2, StringComparison.Ordinal);
                }
            }

            return false;
        }

        private static bool MatchesAnyImageSignature(byte[] content)
        {
            // Any listed image prefix is accepted for any image extension, so a .png holding
            // another listed image format still passes. The RIFF case needs at least 12 bytes so
            // that reading bytes 8 to 11 for "WEBP" stays in range.
            return StartsWith(content, 0xFF, 0xD8, 0xFF) ||
                   StartsWith(content, 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A) ||
                   StartsWithAscii(content, "GIF87a") ||
                   StartsWithAscii(content, "GIF89a") ||
                   StartsWith(content, 0x42, 0x4D) ||
                   StartsWith(content, 0x49, 0x49, 0x2A, 0x00) ||
                   StartsWith(content, 0x4D, 0x4D, 0x00, 0x2A) ||
                   ((content.Length >= 12) &&
                    StartsWithAscii(content, "RIFF") &&
                    (Encoding.ASCII.GetString(content, 8, 4) == "WEBP"));
        }

        private static bool MatchesAny(byte[] content, byte[][] signatures)
        {
            return signatures.Any(signature => StartsWith(content, signature));
        }

        private static bool StartsWithAscii(byte[] content, string signature)
        {
            var bytes = Encoding.ASCII.GetBytes(signature);
            return StartsWith(content, bytes);
        }

        /// <summary>
        /// Lets signatures be written as int literals; each int is cast to a byte before the
        /// comparison.
        /// </summary>
        private static bool StartsWith(byte[] content, params int[] signature)
        {
            return StartsWith(content, signature.Select(b => (byte)b).ToArray());
        }

        /// <summary>
        /// Content shorter than the signature never matches; otherwise its first signature.Length
        /// bytes must be equal one by one.
        /// </summary>
        private static bool StartsWith(byte[] content, byte[] signature)
        {
            if (content.Length < signature.Length)
            {
                return false;
            }

            for (int i = 0; i < signature.Length; i++)
            {
                if (content[i] != signature[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// All extension lists are lowercase and dot-free to match the output of
        /// GetNormalizedExtension.
        /// </summary>
        private static readonly string[] ImageExtensions = { "jpg", "jpeg", "png", "gif", "bmp", "webp" };
        private static readonly string[] ZipContainerExtensions = { "zip", "docx", "xlsx", "pptx" };
        private static readonly string[] LegacyOfficeExtensions = { "doc", "xls", "ppt" };
        private static readonly string[] FreeTextExtensions = { "txt", "csv", "log", "eml", "msg" };
        private static readonly byte[][] ZipSignatures =
        {
            new byte[] { 0x50, 0x4B, 0x03, 0x04 },
            new byte[] { 0x50, 0x4B, 0x05, 0x06 },
            new byte[] { 0x50, 0x4B, 0x07, 0x08 }
        };
        private static readonly byte[][] RarSignatures =
        {
            new byte[] { 0x52, 0x45, 0x7E, 0x5E },
            new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 },
            new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x01, 0x00 }
        };
        /// <summary>
        /// These are checked before any content is inspected, so such names are refused whatever
        /// their bytes, unless the content is empty.
        /// </summary>
        private static readonly string[] BlockedExtensions =
        {
            "exe", "dll", "com", "scr", "pif", "msi", "msp", "bat", "cmd", "ps1", "psm1",
            "vbs", "vbe", "js", "jse", "wsf", "wsh", "hta", "cpl", "jar", "lnk", "reg",
            "sh", "php", "phtml", "asp", "aspx", "jsp"
        };
        /// <summary>
        /// The tags are searched for anywhere in the content, ignoring case, unless the extension
        /// is a free-text one.
        /// </summary>
        private static readonly string[] ScriptTags =
        {
            "<?php", "<?=", "<script"
        };
        private static readonly byte[] PdfSignature = Encoding.ASCII.GetBytes("%PDF-");
        private static readonly byte[] OleCompoundSignature = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
        private static readonly byte[] GzipSignature = { 0x1F, 0x8B };
        private static readonly byte[] SevenZipSignature = { 0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C };
    }
}
