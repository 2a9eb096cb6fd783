/*
 * Explicit values 0 to 5, with None = 0 as the enum's default value.
 */
namespace Tallarel.Helpdesk.DomainModel.CustomFields
{
    public enum CustomDateFieldDefaultValueEnum
    {
        None = 0,
        Today = 1,
        StartOfTheMonth = 2,
        EndOfTheMonth = 3,
        StartOfTheWeek = 4,
        EndOfTheWeek = 5           
    }
}
