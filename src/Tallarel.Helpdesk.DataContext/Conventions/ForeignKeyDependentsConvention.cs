using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Reflection;

namespace Tallarel.Helpdesk.DataContext.Conventions
{
    /// <summary>
    /// This convention is used to properly set correctly the column name of an <see cref="EntitySet"/> in a one-to-many
    /// relationship.
    /// Without this, EntityFramework is naming the column in a one-to-many relationship after the name of the
    /// <see cref="EntitySet"/> if the column name does not match the <see cref="ForeignKeyDependentsConvention{T}"/> format.
    /// This format looks like '{name of the forwarded EntitySet}_{name of the Property}'
    /// </summary>
    public class ForeignKeyDependentsConvention<T> : IStoreModelConvention<EntitySet>
    {
        /// <summary>
        /// Applies only to the entity set whose name equals the type name of T; all others are left
        /// as they are.
        /// </summary>
        public void Apply(EntitySet item, DbModel model)
        {
            if (item.Name != typeof(T).Name)
            {
                return;
            }

            foreach (Tuple<AssociationSet, ReferentialConstraint> tuple in GetForeignKeyDependents(item))
            {
                SetNewForeignKeyName(item, tuple);
            }
        }

        /// <summary>
        /// Disappointly, there is no other way to retrieve this value, than calling the internal ForeignKeyDependents property
        /// besides the ReferentialConstraint is not available as a property.
        /// </summary>
        /// <returns>The foreign key dependents (that are the EntitySets that references the passed EntitySet)</returns>
        private IReadOnlyCollection<Tuple<AssociationSet, ReferentialConstraint>> GetForeignKeyDependents(
            EntitySet item)
        {
            // ForeignKeyDependents is not public, so it is read through reflection; if EF renames
            // or drops it, GetProperty returns null and this throws.
            return
                (IReadOnlyCollection<Tuple<AssociationSet, ReferentialConstraint>>)item.GetType()
                    .GetProperty("ForeignKeyDependents", BindingFlags.Instance | BindingFlags.NonPublic |
                                                         BindingFlags.Public).GetValue(item, null);
        }

        /// <summary>
        /// Assign a new name to the EntitySet for the associated EdmMemberProperty
        /// </summary>
        private void SetNewForeignKeyName(EntitySet entitySet, Tuple<AssociationSet, ReferentialConstraint> tuple)
        {
            // Single() assumes a one-column foreign key; a composite key throws here.
            string actualForeignKeyName = tuple.Item2.ToProperties.Single().Name;
            // The column is renamed after the association set, e.g. association "Ticket_Owner"
            // gives "Ticket_Owner_Id".
            string newForeignKeyName = $"{tuple.Item1.Name}_Id";
            entitySet.ElementType.DeclaredMembers.Single(x => x.Name == actualForeignKeyName).Name = newForeignKeyName;
        }
    }
}
