/*
 * Update for a room. Manager and title go through PropertyUpdater, members to add or remove are
 * plain id sequences, and Id is JsonIgnored.
 */
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Update
{
    public class RoomUpdate
    {
        [JsonIgnore]
        public Guid Id { get; set; }

        public PropertyUpdater<int> ManagerId { get; set; }

        public IEnumerable<int> MembersToAdd { get; set; }

        public IEnumerable<int> MembersToRemove { get; set; }

        public PropertyUpdater<string> Title { get; set; }
    }
}
