/*
 * Declares raw-SQL operations: two bulk deletes, one taking an Entity Framework query and one
 * taking SQL text with parameters, plus a read that returns row models for a requested row model
 * type.
 */
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using Tallarel.Helpdesk.DomainCore.RowModel;
using Tallarel.nVision.Web.DomainCore;
using Npgsql;

namespace Tallarel.Helpdesk.DomainCore
{
	public interface IRawSqlRepository
	{
		int BulkDelete<TEntity, TPKey>(ObjectQuery<TPKey> objectQuery, ObjectSet<TEntity> objSet)
			where TEntity : class, IEntity<TPKey>;
		int BulkDelete(string entityName, string selectSql, List<NpgsqlParameter> sqlParameters);

		List<IBaseRowModel> GetRowsFromQuery(string selectSql, List<NpgsqlParameter> sqlParameters,
			GetRowModelType type);
	}
}
