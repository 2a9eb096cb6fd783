/*
 * Makes every condition in View.Conditions require its View, and deletes a view's conditions when
 * the view itself is deleted.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering
{
    public class ViewConfiguration : EntityTypeConfiguration<View>
    {
        public ViewConfiguration()
        {
            HasMany(view => view.Conditions).WithRequired(viewCondition => viewCondition.View).WillCascadeOnDelete();
        }
    }
}
