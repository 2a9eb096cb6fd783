/*
 * A flat search document for a knowledge-base article: the status enum is stored as its name, and
 * the category and last-updating user are reduced to their ids. The empty constructor lets the
 * serializer create instances when it reads search results.
 */
using System;

namespace Tallarel.Helpdesk.Search.Models
{
    public class Article
    {
        public Guid Id { get; set; }
        public int DisplayId { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string Status { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public Guid CategoryId { get; set; }
        public int LastUpdateUserId { get; set; }

        public Article()
        {            
        }

        /// <summary>
        /// Category and LastUpdateUser are dereferenced without null checks, so an article that
        /// lacks either throws NullReferenceException.
        /// </summary>
        public Article(DomainModel.Articles.Article article)
        {            
            Id = article.Id;
            DisplayId = article.DisplayId;
            Title = article.Title;
            Content = article.Content;
            Status = article.Status.ToString();
            CategoryId = article.Category.Id;
            LastUpdateUserId = article.LastUpdateUser.Id;
            LastUpdateDate = article.LastUpdateDate;
        }
    }
}
