/*
 * The fields shared by raw activity records: Id, user, start, length, title and private flag.
 */
using System;

namespace Tallarel.BusinessView.DomainModel
{
    public interface IActivityApplication
    {
        int Id { get; set; }
        int UserId { get; set; }
        DateTime StartOf { get; set; }
        TimeSpan Length { get; set; }
        string Title { get; set; }
        bool Private { get; set; }
    }
}
