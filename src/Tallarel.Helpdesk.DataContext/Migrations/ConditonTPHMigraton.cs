/*
 * Renames 34 columns of helpdesk.Conditions from numbered generic names to names prefixed with a
 * condition kind, and renames them back on Down. The columns form 17 pairs, one per kind: an
 * OperatorN column plus one value column. For most kinds the value column is ArgumentN; for the
 * rest it is CCUsersInDB, DescriptionsInDB or SubjectsInDB. A rename keeps each column's data and
 * type, so no row is rewritten.
 */
namespace Tallarel.Helpdesk.DataContext.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ConditonTPHMigraton : DbMigration
    {
        /// <summary>
        /// No target name here matches any source name, because every target carries a kind prefix
        /// and an underscore. No rename can therefore collide with a column still waiting its turn,
        /// and the order of the calls does not change the outcome.
        /// </summary>
        public override void Up()
        {
            // Unsuffixed Operator and Argument belong to CategoryChangedCondition; each later kind
            // takes the next suffix in its own series.
            RenameColumn("helpdesk.Conditions", "Operator", "CategoryChangedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument", "CategoryChangedCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator1", "CategoryCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument1", "CategoryCondition_Argument");
            // CCChangedCondition, CCUserCondition and DescriptionCondition keep their value in
            // CCUsersInDB, CCUsersInDB1 and DescriptionsInDB rather than in an Argument column, so
            // the Argument series skips them while Operator keeps counting.
            RenameColumn("helpdesk.Conditions", "Operator2", "CCChangedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "CCUsersInDB", "CCChangedCondition_CCUsersInDB");
            RenameColumn("helpdesk.Conditions", "Operator3", "CCUserCondition_Operator");
            RenameColumn("helpdesk.Conditions", "CCUsersInDB1", "CCUserCondition_CCUsersInDB");
            RenameColumn("helpdesk.Conditions", "Operator4", "DescriptionCondition_Operator");
            RenameColumn("helpdesk.Conditions", "DescriptionsInDB", "DescriptionCondition_DescriptionsInDB");
            // Because of that skip the two suffixes drift apart: LastUpdatedCondition gets
            // Operator5 but Argument2. From here each Operator suffix runs three ahead of its
            // Argument suffix, for example Operator14 with Argument11.
            RenameColumn("helpdesk.Conditions", "Operator5", "LastUpdatedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument2", "LastUpdatedCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator6", "PriorityChangedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument3", "PriorityChangedCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator7", "PriorityCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument4", "PriorityCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator8", "PublicCommentAddedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument5", "PublicCommentAddedCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator9", "RelatedDeviceChangedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument6", "RelatedDeviceChangedCondition_Argument");
            // The three RelatedDevice kinds hold Operator9 to Operator11 with Argument6 to
            // Argument8; the Changed variant comes before the plain one, as in each Changed/plain
            // pair here.
            RenameColumn("helpdesk.Conditions", "Operator10", "RelatedDeviceCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument7", "RelatedDeviceCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator11", "RelatedDeviceDepartmentCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument8", "RelatedDeviceDepartmentCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator12", "RequesterChangedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument9", "RequesterChangedCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator13", "RequesterCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument10", "RequesterCondition_Argument");
            RenameColumn("helpdesk.Conditions", "Operator14", "StatusChangedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "Argument11", "StatusChangedCondition_Argument");
            // SubjectChangedCondition and SubjectCondition use SubjectsInDB and SubjectsInDB1 as
            // value columns, so Argument11 is the highest Argument suffix and Operator16 the
            // highest Operator suffix.
            RenameColumn("helpdesk.Conditions", "Operator15", "SubjectChangedCondition_Operator");
            RenameColumn("helpdesk.Conditions", "SubjectsInDB", "SubjectChangedCondition_SubjectsInDB");
            RenameColumn("helpdesk.Conditions", "Operator16", "SubjectCondition_Operator");
            RenameColumn("helpdesk.Conditions", "SubjectsInDB1", "SubjectCondition_SubjectsInDB");
        }

        /// <summary>
        /// Restores every original name by applying the 34 renames of Up with source and target
        /// swapped, listed last to first. As in Up, no target equals a pending source, so the
        /// reversed order is not needed for correctness.
        /// </summary>
        public override void Down()
        {
            // Undoes the final Up rename first, returning SubjectCondition's value column to
            // SubjectsInDB1.
            RenameColumn("helpdesk.Conditions", "SubjectCondition_SubjectsInDB", "SubjectsInDB1");
            RenameColumn("helpdesk.Conditions", "SubjectCondition_Operator", "Operator16");
            RenameColumn("helpdesk.Conditions", "SubjectChangedCondition_SubjectsInDB", "SubjectsInDB");
            RenameColumn("helpdesk.Conditions", "SubjectChangedCondition_Operator", "Operator15");
            RenameColumn("helpdesk.Conditions", "StatusChangedCondition_Argument", "Argument11");
            RenameColumn("helpdesk.Conditions", "StatusChangedCondition_Operator", "Operator14");
            RenameColumn("helpdesk.Conditions", "RequesterCondition_Argument", "Argument10");
            RenameColumn("helpdesk.Conditions", "RequesterCondition_Operator", "Operator13");
            RenameColumn("helpdesk.Conditions", "RequesterChangedCondition_Argument", "Argument9");
            RenameColumn("helpdesk.Conditions", "RequesterChangedCondition_Operator", "Operator12");
            RenameColumn("helpdesk.Conditions", "RelatedDeviceDepartmentCondition_Argument", "Argument8");
            RenameColumn("helpdesk.Conditions", "RelatedDeviceDepartmentCondition_Operator", "Operator11");
            RenameColumn("helpdesk.Conditions", "RelatedDeviceCondition_Argument", "Argument7");
            RenameColumn("helpdesk.Conditions", "RelatedDeviceCondition_Operator", "Operator10");
            RenameColumn("helpdesk.Conditions", "RelatedDeviceChangedCondition_Argument", "Argument6");
            RenameColumn("helpdesk.Conditions", "RelatedDeviceChangedCondition_Operator", "Operator9");
            RenameColumn("helpdesk.Conditions", "PublicCommentAddedCondition_Argument", "Argument5");
            RenameColumn("helpdesk.Conditions", "PublicCommentAddedCondition_Operator", "Operator8");
            RenameColumn("helpdesk.Conditions", "PriorityCondition_Argument", "Argument4");
            RenameColumn("helpdesk.Conditions", "PriorityCondition_Operator", "Operator7");
            RenameColumn("helpdesk.Conditions", "PriorityChangedCondition_Argument", "Argument3");
            RenameColumn("helpdesk.Conditions", "PriorityChangedCondition_Operator", "Operator6");
            RenameColumn("helpdesk.Conditions", "LastUpdatedCondition_Argument", "Argument2");
            RenameColumn("helpdesk.Conditions", "LastUpdatedCondition_Operator", "Operator5");
            RenameColumn("helpdesk.Conditions", "DescriptionCondition_DescriptionsInDB", "DescriptionsInDB");
            RenameColumn("helpdesk.Conditions", "DescriptionCondition_Operator", "Operator4");
            RenameColumn("helpdesk.Conditions", "CCUserCondition_CCUsersInDB", "CCUsersInDB1");
            RenameColumn("helpdesk.Conditions", "CCUserCondition_Operator", "Operator3");
            RenameColumn("helpdesk.Conditions", "CCChangedCondition_CCUsersInDB", "CCUsersInDB");
            RenameColumn("helpdesk.Conditions", "CCChangedCondition_Operator", "Operator2");
            RenameColumn("helpdesk.Conditions", "CategoryCondition_Argument", "Argument1");
            RenameColumn("helpdesk.Conditions", "CategoryCondition_Operator", "Operator1");
            RenameColumn("helpdesk.Conditions", "CategoryChangedCondition_Argument", "Argument");
            // The last step restores the unsuffixed Operator name for CategoryChangedCondition,
            // which Up renamed first.
            RenameColumn("helpdesk.Conditions", "CategoryChangedCondition_Operator", "Operator");
        }
    }
}
