/*
 * Flag values telling whether an assignment covers all categories or only selected ones.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
    using System;

    [Flags]
    public enum AssignmentCategoryEnum
    {
        AllCategories = 1,
        SelectedCategories = 2
    }
}
