/*
 * Holds folder tree changes. Each CategoryFolderTreeUpdate gives an item's id, order, optional
 * parent and type, and the container collects them in a list. CategoryFolderUpdate edits one
 * folder's name and nullable parent through PropertyUpdater, with its Id JsonIgnored.
 */
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class CategoryFolderTreeUpdate
    {
        public Guid Id { get; set; }

        public int Order { get; set; }

        public Guid? ParentId { get; set; }

        public CategoryFolderTreeType Type { get; set; }
    }

    public class CategoryFolderTreeUpdateContainer
    {
        public List<CategoryFolderTreeUpdate> Items { get; set; }
    }

    public class CategoryFolderUpdate
    {
        [JsonIgnore]
        public Guid Id { get; set; }

        public PropertyUpdater<string> Name { get; set; }

        public PropertyUpdater<Guid?> ParentId { get; set; }
    }
}
