/*
 * Deletes old rows from a table one day at a time, walking backward from a start day down to the
 * day of the table's earliest row. GetEndDate reads the earliest creation date through the raw SQL
 * repository. BulkDeleteParticion then steps a one-day window backward, and for each window
 * BulkDeleteWithOr builds a SELECT of matching Ids, optionally narrowed by substring matches on a
 * type column, and hands it to IRawSqlRepository.BulkDelete. The unit of work is saved after every
 * day's delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model;
using Tallarel.Helpdesk.DomainCore.RowModel;
using Npgsql;

namespace Tallarel.Helpdesk.DomainCore.Repository
{
	public class BulkSqlRepository : IBulkSqlRepository
	{
		private readonly IRdbmsConfig _config;
		private readonly IRawSqlRepository _rawSqlRepository;
		private readonly IUnitOfWork _unitOfWork;

		public BulkSqlRepository(IRawSqlRepository rawSqlRepository, IRdbmsConfig config, IUnitOfWork unitOfWork)
		{
			_rawSqlRepository = rawSqlRepository;
			_config = config;
			this._unitOfWork = unitOfWork;
		}

		public int BulkDeleteParticion(DateTime startDate, string entityName, string creationDateColumnName, 
										string typeColumnName, List<string> typeColumnValueList, int selectRowsLimit)
		{
			int deleteCount = 0;
			// A table with no rows has no earliest date, so nothing is deleted and 0 is returned.
			DateTime? endDate = GetEndDate(entityName, creationDateColumnName);
			if (endDate == null)
			{
				return 0;
			}
			// Both bounds start at midnight of startDate and the lower bound moves first, so rows
			// created at or after that midnight are never selected.
			DateTime currentEndDate = startDate.Date;
			DateTime currentStartDate = startDate.Date;
			int count;
			do
			{

				// Example with startDate on day D: the first pass deletes rows created after D-1
				// 00:00 and before D 00:00, the next pass rows between D-2 and D-1, and so on.
				currentEndDate = currentEndDate.AddDays(-1);
				count = this.BulkDeleteWithOr(currentStartDate, currentEndDate,
										entityName, creationDateColumnName, typeColumnName, typeColumnValueList, selectRowsLimit);
				currentStartDate = currentStartDate.AddDays(-1);
				deleteCount = deleteCount + count;
			} while (endDate.Value.Date <= currentEndDate.Date && currentEndDate > DateTime.MinValue);
			return deleteCount;
		}

		private int BulkDeleteWithOr(DateTime startDate, DateTime endDate, string entityName, string creationDateColumnName,
									string typeColumnName, List<string> typeColumnValueList, int selectRowsLimit)
		{
			// Both date bounds are strict comparisons; table and column names are spliced in
			// quoted, while the dates are passed as parameters.
			var selectSql = new StringBuilder("SELECT \"Id\" FROM \"" + _config.DefaultSchema + "\".\"" + entityName 
								+ "\" AS s WHERE s.\"" + creationDateColumnName + "\" < @startDate and  s.\"" + creationDateColumnName + "\" > @endDate");
			var where = new StringBuilder();
			var sqlParameters = new List<NpgsqlParameter>()
			{
				new NpgsqlParameter()
				{
					Value = startDate,
					DbType = DbType.DateTime,
					ParameterName = "startDate"
				} ,
				new NpgsqlParameter()
				{
					Value = endDate,
					DbType = DbType.DateTime,
					ParameterName = "endDate"
				}
			};


			// With an empty list no type condition is added; otherwise the values are ORed, e.g.
			// ["A","B"] gives s."typeColumn" like @assemblyTypeName0 or s."typeColumn" like
			// @assemblyTypeName1 with the values %A% and %B%.
			if (typeColumnValueList.Any())
			{
				where.Append(" and ( ");
				var assemblies = new string[typeColumnValueList.Count];
				for (int i = 0; i < typeColumnValueList.Count; i++)
				{
					assemblies[i] = string.Format("s.\"{0}\" like @assemblyTypeName{1}", typeColumnName, i);
					// Wrapping the value in % makes this a contains match; any % or _ inside a
					// value also acts as a LIKE wildcard.
					sqlParameters.Add(new NpgsqlParameter(string.Format("assemblyTypeName{0}", i), typeof(string)) { Value = "%" + typeColumnValueList[i] + "%" });
				}
				where.Append(string.Join(" or ", assemblies));
				where.Append(" )");
			}

			var finalSelectSql = string.Join(" ", selectSql.ToString(), where.ToString());
			int deletedCount = _rawSqlRepository.BulkDelete(entityName, finalSelectSql, sqlParameters);
			// Runs once per day window, right after that window's delete.
			_unitOfWork.SaveChanges();
			return deletedCount;
		}

		private DateTime? GetEndDate(string entityName, string creationDateColumnName)
		{
			// Ascending order with LIMIT 1 yields the earliest creation date, which bounds how far
			// back the day loop runs.
			var endDateQuery = new StringBuilder("select s.\"" + creationDateColumnName + "\" from \""
												+ _config.DefaultSchema + "\".\"" + entityName + "\" as s ORDER BY s.\"" + creationDateColumnName + "\" LIMIT 1");
			// Null parameters are accepted because the LastCreationDate branch ignores them; a
			// null result means the table is empty.
			var rows = _rawSqlRepository.GetRowsFromQuery(endDateQuery.ToString(), null, GetRowModelType.LastCreationDate);
			if (rows == null)
			{
				return null;
			}
			return rows.Cast<LastCreationDate>().FirstOrDefault()?.CreationDate;
		}
	}
}
