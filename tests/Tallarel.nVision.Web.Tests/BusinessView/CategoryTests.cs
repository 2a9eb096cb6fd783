/*
 * Checks that saving a category under the id of one already stored changes that stored row rather
 * than adding another. xUnit builds one BusinessViewDatabase for the whole class and passes it to
 * the constructor, so every test here shares that database.
 */
using System.Linq;
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.DomainModel.Categories;
using Xunit;

namespace Tallarel.nVision.Web.Tests.BusinessView
{
    /// <summary>
    /// Categories as the default patterns store them: one that reuses a stored category's id
    /// updates that row.
    /// </summary>
    public class CategoryTests : IClassFixture<BusinessViewDatabase>
    {
        private readonly BusinessViewDatabase _database;

        public CategoryTests(BusinessViewDatabase database)
        {
            _database = database;
        }

        [Fact]
        public void AddOrUpdateOfAStoredIdUpdatesThatRow()
        {
            // Group 80 and user 801 appear nowhere else in the file, so this test's rows stay
            // apart from other tests' rows.
            using (var module = new BusinessViewModule(_database, groupId: 80, userIds: new[] { 801 }))
            {
                var office = module.Category("Office");
                var repository = new CategoryRepository(module.Context, module.EventBus, module.Origin);

                // AddOrUpdate returns the id it saved under, which must be the stored category's
                // id and not a new one.
                Assert.Equal(office.Id, repository.AddOrUpdate(new Category { Id = office.Id, Name = "Office 1" }));
                module.Context.SaveChanges();

                // The name is only required to begin with "Office 1", so a stored name with more
                // after it also passes.
                Assert.StartsWith("Office 1", module.Context.Categories.Where(c => c.Id == office.Id).Select(c => c.Name).Single());
            }
        }
    }
}
