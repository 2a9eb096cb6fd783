/*
 * Maps a knowledge-base article to the title and front-end link that an email shows. The link
 * comes from UrlGenerator and is built from the article's DisplayId.
 */
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.Email.Url;
using System;

namespace Tallarel.Helpdesk.Email.Templates.Tickets;

public class TicketArticlePresenter(UrlGenerator urlGenerator)
{
    private readonly UrlGenerator _urlGenerator = urlGenerator;

    public TicketArticleTemplateData PresentArticle(Article arg)
    {
        return new TicketArticleTemplateData()
        {
            Name = arg.Title,
            Url = _urlGenerator.GetArticleUrl(arg)
        };
    }
}

public class TicketArticleTemplateData
{
    public string Name { get; set; }
    public Uri Url { get; set; }
}
