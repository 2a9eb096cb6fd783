using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.DependencyResolution;
using Npgsql;
using Tallarel.Helpdesk.DataContext.Collation.Interceptors;

namespace Tallarel.Core.DataContext.Configuration
{
    /// <summary>
    /// The Entity Framework configuration of every module's context: PostgreSQL through Npgsql, and
    /// no database initializer, since the schemas are made by the migrations alone. The Helpdesk
    /// context's text sorts get the collation of the request's culture through its collation interceptors.
    /// </summary>
    public class RdbmsConfiguration : DbConfiguration
    {
        public RdbmsConfiguration()
        {
            SetProviderFactory(NpgsqlServices.ProviderInvariantName, NpgsqlFactory.Instance);
            SetProviderServices(NpgsqlServices.ProviderInvariantName, NpgsqlServices.Instance);
            SetDefaultConnectionFactory(new NpgsqlConnectionFactory());
            SetMigrationSqlGenerator(NpgsqlServices.ProviderInvariantName, () => new SqlGenerator());
            AddDependencyResolver(new NullDatabaseInitializerResolver());
            AddInterceptor(new InjectCollationCommandTreeInterceptor());
            AddInterceptor(new InjectCollationCommandInterceptor());
        }

        /// <summary>Answers every context type's initializer with the null one.</summary>
        private sealed class NullDatabaseInitializerResolver : IDbDependencyResolver
        {
            public object GetService(Type type, object key)
            {
                if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(IDatabaseInitializer<>))
                    return null;
                return Activator.CreateInstance(typeof(NullDatabaseInitializer<>).MakeGenericType(type.GetGenericArguments()));
            }

            public IEnumerable<object> GetServices(Type type, object key)
            {
                var service = GetService(type, key);
                return service == null ? new object[0] : new[] { service };
            }
        }
    }
}
