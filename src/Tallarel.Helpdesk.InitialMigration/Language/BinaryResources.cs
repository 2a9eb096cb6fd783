/*
 * Reads the two images used by the default Knowledge Base introduction article, choosing the files
 * by language in the constructor. All supported languages share one cover image. The embedded
 * image has its own file for PL, EN, DE and ES, while LT and BG reuse the English one. Files are
 * read eagerly as raw bytes, so a missing file makes construction fail.
 */
using System;
using System.IO;

namespace Tallarel.Helpdesk.InitialMigration.Language
{
    // Loads binary content (byte[] coded in base64) for the default Knowledge Base articles from a local file.

    public class BinaryResources
    {
        public byte[] IntroArticleCover { get; private set; }

        public byte[] IntroArticleEmbeddedImage { get; private set; }

        public BinaryResources(LanguageName language)
        {
            // Every case that returns assigns both properties, so a constructed instance never
            // holds null for either.
            switch (language)
            {
                case LanguageName.PL:
                {
                    IntroArticleCover           = LoadBinaryContent("Language/Files/sample_article_cover.png");
                    IntroArticleEmbeddedImage   = LoadBinaryContent("Language/Files/sample_article_pl.png");
                    break;
                }

                case LanguageName.EN:
                {
                    IntroArticleCover           = LoadBinaryContent("Language/Files/sample_article_cover.png");
                    IntroArticleEmbeddedImage   = LoadBinaryContent("Language/Files/sample_article_en.png");
                    break;
                }

                case LanguageName.DE:
                {
                    IntroArticleCover           = LoadBinaryContent("Language/Files/sample_article_cover.png");
                    IntroArticleEmbeddedImage   = LoadBinaryContent("Language/Files/sample_article_de.png");
                    break;
                }

                case LanguageName.ES:
                {
                    IntroArticleCover           = LoadBinaryContent("Language/Files/sample_article_cover.png");
                    IntroArticleEmbeddedImage   = LoadBinaryContent("Language/Files/sample_article_es.png");
                    break;
                }

                case LanguageName.LT:
                {
                    IntroArticleCover           = LoadBinaryContent("Language/Files/sample_article_cover.png");
                    IntroArticleEmbeddedImage   = LoadBinaryContent("Language/Files/sample_article_en.png");
                    break;
                }

                case LanguageName.BG:
                {
                    IntroArticleCover           = LoadBinaryContent("Language/Files/sample_article_cover.png");
                    IntroArticleEmbeddedImage   = LoadBinaryContent("Language/Files/sample_article_en.png");
                    break;
                }

                // A LanguageName value without a case here throws, so a language added to the enum
                // needs a matching case.
                default:
                {
                    throw new ArgumentException("No binary resources for the specified language.");
                }
            }
        }

        private static byte[] LoadBinaryContent(string localPath)
        {
            // The path is resolved against the process's current working directory, not the
            // executable's folder. Launching from elsewhere makes File.ReadAllBytes throw.
            return File.ReadAllBytes(Path.Combine(Environment.CurrentDirectory, localPath));
        }
    }
}
