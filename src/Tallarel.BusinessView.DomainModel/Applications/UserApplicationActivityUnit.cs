/*
 * A stored per-unit record of one user's time in one application: the unit start, an int duration
 * and the titles seen.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Applications
{
    public class UserApplicationActivityUnit : IEntity, IEntity<int>, IActivityUnit
    {
        public int Id { get; set; }

        public int UserId { get; set; }
        public DateTime StartOfUnit { get; set; }
        /// <summary>
        ///   Titles in following format:
        ///   Main title|Other title|Another one
        ///  
        /// </summary>
        public string Titles { get; set; }
     
        /// <summary>
        /// Foreign key for the Application navigation property below.
        /// </summary>
        public int Application_Id { get; set; }
        public virtual Application Application { get; set; }
        public int Duration { get; set; }

    }
}
