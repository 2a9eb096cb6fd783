/*
 * Automation action shapes: a base Action with id, type and deleted flag, and variants that add a
 * typed, object-typed or sequence Argument. CommentArgument holds file and article objects, while
 * AddCommentArgument holds plain string arrays.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Automation
{
    public class CommentArgument
    {
        [Required]
        public Files.File[] Attachments { get; set; }

        [Required]
        public Articles.ArticleSimple[] Articles { get; set; }

        [Required]
        public string Subject { get; set; }
    }
    public class AddCommentArgument
    {
        public string[] Attachments { get; set; }
        public string[] Articles { get; set; }
        public string Subject { get; set; }
    }
    public class Action
    {
        [Required]
        public bool Deleted { get; set; }

        [Required]
        public string Id { get; set; }

        [Required]
        public TicketActionType Type { get; set; }
    }
    public class Action<T> : Action
    {
        [Required]
        public T Argument { get; set; }
    }
    public class ActionWithArgument : Action
    {
        [Required]
        public object Argument { get; set; }
    }

    /// <summary>
    /// Shorthand for Action&lt;IEnumerable&lt;T&gt;&gt;, so Argument is a sequence of T.
    /// </summary>
    public class ActionWithArrayArgument<T> : Action<IEnumerable<T>>
    {
    }
}
