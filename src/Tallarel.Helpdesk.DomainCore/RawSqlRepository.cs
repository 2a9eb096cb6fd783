/*
 * Runs hand-built PostgreSQL statements through the raw SQL context: bulk deletes that remove rows
 * whose Id appears in a caller-supplied subquery, and single-value reads wrapped into row models.
 * Both delete overloads build the same DELETE ... WHERE "Id" IN (subquery) statement in the
 * configured default schema and raise the context's command timeout first. The generic overload
 * takes its subquery text and parameters from an Entity Framework ObjectQuery. GetRowsFromQuery
 * dispatches on the requested row model type to either a count reader or a first-value date
 * reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Tallarel.Core.Domain.Model;
using Tallarel.Helpdesk.DomainCore.RowModel;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.DomainCore
{
	public class RawSqlRepository : IRawSqlRepository
	{
		private readonly IRdbmsConfig _config;
		private readonly IRawSqlContext _context;

		public RawSqlRepository(IRawSqlContext context, IRdbmsConfig config)
		{
			_context = context;
			_config = config;
		}

		public int BulkDelete<TEntity, TPKey>(ObjectQuery<TPKey> objectQuery, ObjectSet<TEntity> objSet)
			where TEntity : class, IEntity<TPKey>
		{
			// The subquery text is the SQL the ObjectQuery would run, so it must select only key
			// values; the entity set name serves both as the table name and as the qualifier of
			// the Id column.
			string cmd = $"DELETE FROM {_config.DefaultSchema}.\"{objSet.EntitySet.Name}\" " +
			             $"WHERE \"{objSet.EntitySet.Name}\".\"Id\" IN ({objectQuery.ToTraceString()})";
			_context.SetRawCommandTimeout();

			// Each EF parameter is copied under its own name so the placeholders in the trace
			// string still bind; its type goes through ConvertObjTypeToSqlDbType, which throws for
			// anything but DateTime or String.
			var parameters = objectQuery.Parameters.Select(delegate(ObjectParameter x)
			{
				return new Npgsql.NpgsqlParameter()
				{
					DbType = ConvertObjTypeToSqlDbType(x),
					Value = x.Value,
					ParameterName = x.Name
				};
			}).ToList();

			return _context.ExecuteSqlCommand(cmd, parameters);
		}

		public int BulkDelete(string entityName, string selectSql, List<Npgsql.NpgsqlParameter> sqlParameters)
		{
			// Same statement as the generic overload; selectSql and sqlParameters pass through
			// unchanged, so every placeholder in selectSql needs a matching parameter.
			string cmd = "DELETE FROM " + _config.DefaultSchema + ".\"" + entityName + "\" " +
			             "WHERE \"" + entityName + "\".\"Id\" IN (" + selectSql + ")";
			_context.SetRawCommandTimeout();
			return _context.ExecuteSqlCommand(cmd, sqlParameters);
		}

		public List<IBaseRowModel> GetRowsFromQuery(string selectSql, List<Npgsql.NpgsqlParameter> sqlParameters, GetRowModelType type)
		{
			// Stays null for any type without a case below; the LastCreationDate branch can also
			// return null.
			List<IBaseRowModel> result = null;
			switch (type)
			{
				case GetRowModelType.CountRow:
					result = GetCountRows(selectSql, sqlParameters);
					break;
				case GetRowModelType.LastCreationDate:
					// sqlParameters are not forwarded on this branch, so selectSql must not
					// reference any parameter.
					result = GetLastCreationDateRows(selectSql);
					break;
			}
			return result;
		}

		private DbType ConvertObjTypeToSqlDbType(ObjectParameter objectParameter)
		{
			// Matches on the CLR type name alone: DateTime maps to DbType.DateTime, String maps to
			// AnsiString, and any other name throws.
			switch (objectParameter.ParameterType.Name)
			{
				case "DateTime":
					return DbType.DateTime;
				case "String":
					return DbType.AnsiString;
				default:
					throw new Exception("Not defined type");
			}
		}

		private List<IBaseRowModel> GetCountRows(string selectSql, List<Npgsql.NpgsqlParameter> sqlParameters)
		{
			var rows = new List<IBaseRowModel>();
			// Wraps the caller's query as a derived table so COUNT(*) counts its rows; the result
			// is always a one-element list holding that count.
			DbRawSqlQuery<int> queryable = _context.GetReader<int>("SELECT COUNT (*) FROM ( " + selectSql + " ) AS \"CountSource\"", sqlParameters);
			rows.Add(new CountRowModel()
			{
				ModelRows = queryable.First()
			});
			return rows;
		}

		private List<IBaseRowModel> GetLastCreationDateRows(string selectSql)
		{
			_context.SetRawCommandTimeout();
			var rows = new List<IBaseRowModel>();
			DbRawSqlQuery<DateTime> queryable = _context.GetReader<DateTime>(selectSql, new List<Npgsql.NpgsqlParameter>());
			// An empty result gives null rather than an empty list; otherwise only the first value
			// returned is kept, so selectSql decides which value that is.
			if (!queryable.Any())
			{
				return null;
			}

			rows.Add(new LastCreationDate()
			{
				CreationDate = queryable.First()
			});
			return rows;
		}
	}
}
