/*
 * Like the date variant but with Now = 1, which moves Today and every later member up by one.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public enum CustomDateTimeFieldDefaultValueEnum
    {
        None = 0,
        Now = 1,
        Today = 2,
        StartOfTheMonth = 3,
        EndOfTheMonth = 4,
        StartOfTheWeek = 5,
        EndOfTheWeek = 6
    }
}
