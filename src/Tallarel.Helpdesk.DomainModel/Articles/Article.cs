/*
 * Models an article with a title, content, status, category, covers, attached files and images, a
 * view count and a Deleted flag. Most setters are internal, so outside the assembly only ViewCount
 * can be set directly after construction; ClearCovers is the only other public way to change
 * state.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainModel.Articles
{
    public class Article : IEntity<Guid>
    {
        public Article(string title,
            string content,
            ArticleStatus status,
            File cover,
            File originalCover,
            Category category,
            List<File> images,
            List<File> attachments,
            User lastUpdateUser,
            string customSettings = null)
        {
            this.Id = Guid.NewGuid();
            // Both dates take the same UtcNow reading, so a new article starts with them equal.
            this.CreationDate = this.LastUpdateDate = DateTime.UtcNow;
            // Writes 0, 1, 2 and so on into each attachment's Order in list order, overwriting any
            // earlier value; a null list is skipped and stored as null.
            if (attachments != null)
            {
                short orderNumber = 0;
                foreach (var attachment in attachments)
                {
                    attachment.Order = orderNumber++;
                }
            }

            // Images get their own count starting at 0, so the first image and the first
            // attachment both have Order 0.
            if (images != null)
            {
                short orderNumber = 0;
                foreach (var image in images)
                {
                    image.Order = orderNumber++;
                }
            }

            this.Title = title;
            this.Content = content;
            this.Status = status;
            // Without a separate cover the original cover is used, so Cover is null only when both
            // arguments are null.
            this.Cover = cover ?? originalCover;
            this.OriginalCover = originalCover;
            this.Category = category;
            this.Images = images;
            this.Attachments = attachments;
            this.ViewCount = 0;
            this.LastUpdateUser = lastUpdateUser;
            this.CustomSettings = customSettings;
            Deleted = false;
        }


        protected Article() { }

        public Guid Id { get; private set; }
        public string Content { get; internal set; }
        public virtual Category Category { get; internal set; }
        public string CustomSettings { get; internal set; }
        public bool Deleted { get; internal set; }

        public int DisplayId { get; private set; }

        public virtual File Cover { get; internal set; }
        public virtual File OriginalCover { get; internal set; }
        public virtual ICollection<File> Attachments { get; internal set; }
        public virtual ICollection<File> Images { get; internal set; }
        public DateTime CreationDate { get; private set; }
        public DateTime LastUpdateDate { get; internal set; }
        public virtual User LastUpdateUser { get; internal set; }
        public ArticleStatus Status { get; internal set; }
        public string Title { get; internal set; }
        public int ViewCount { get; set; }

        public void ClearCovers()
        {
            Cover = null;
            OriginalCover = null;
        }
    }
}
