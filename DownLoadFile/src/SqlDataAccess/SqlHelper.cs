/*
 * Static ADO.NET helpers for SQL Server that open a connection per call and run one command.
 * Depending on the method, they return an affected-row count, a filled DataSet or
 * DataTableCollection, a reader, a scalar or a bulk-copy result. Most query methods go through
 * PrepareCommand, which opens the connection if needed, sets a long timeout and attaches
 * parameters. The Default, Text and StoredProcedure variants only fix the connection string or the
 * CommandType. Three bulk-copy methods wrap their writes in a transaction that is committed at the
 * end or rolled back on error, while BulkCopyTable writes without one. A synchronized Hashtable
 * stores parameter arrays by key and hands out clones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace SqlDataAccess
{
    internal sealed class SqlHelper
    {
        /// <summary>
        /// Read from settings when the class is first used; every method that takes no connection
        /// string or connection uses it.
        /// </summary>
        public static readonly string ConnectionString = global::DownLoadFile.Properties.Settings.Default.Sql;

        /// <summary>
        /// The synchronized wrapper lets CacheParameters and GetCachedParameters be called from
        /// several threads.
        /// </summary>
        private static Hashtable parmCache = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Private so the class is never instantiated; every member is static.
        /// </summary>
        private SqlHelper()
        {
        }

        public static int ExecuteNonQueryWithConnection(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand cmd = new SqlCommand();
			using(SqlConnection conn = new SqlConnection(connectionString))
			{
				PrepareCommand(cmd, conn, null, commandType, commandText, commandParameters);
				int retval = cmd.ExecuteNonQuery();
				// Parameters are detached after execution so the same SqlParameter objects can be
				// added to another command; a parameter belongs to only one collection at a time.
				cmd.Parameters.Clear();
				return retval;
			}
               
        }

		public static int ExecuteNonQuery(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			return ExecuteNonQueryWithConnection(ConnectionString, commandType, commandText, commandParameters);
		}

		public static int ExecuteStoredProcedureNonQuery(string spName, SqlParameter[] parameterValues)
		{
			return ExecuteNonQuery(CommandType.StoredProcedure, spName, parameterValues);
		}

        /// <summary>
        /// Runs parameterless SQL without PrepareCommand, so the SqlCommand default timeout of 30
        /// seconds applies here instead of 1000.
        /// </summary>
        public static int ExecuteSqlNonQuery(string sqlString)
        {
            using (SqlConnection cn = new SqlConnection(ConnectionString))
            {
                cn.Open();
                using (SqlCommand cmd = new SqlCommand(sqlString, cn))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
        }

		public static int ExecuteTextNonQuery(string commandText, SqlParameter[] commandParameters)
		{
			return ExecuteNonQuery(CommandType.Text, commandText, commandParameters);
           
		}

        public static DataTableCollection GetDataTablesWithConnection(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                PrepareCommand(cmd, conn, null, commandType, commandText, commandParameters);
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                da.Fill(ds);
            }
            // The DataSet was filled before the connection was disposed, so its tables stay usable
            // in memory.
            return ds.Tables;
        }

		public static DataTableCollection GetDataTables(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
            return GetDataTablesWithConnection(ConnectionString, commandType, commandText, commandParameters);
		}

		public static DataTableCollection GetStoredProcedureTables(string spName, SqlParameter[] parameterValues)
		{
			return GetDataTables(CommandType.StoredProcedure, spName, parameterValues);
		}

		public static DataTableCollection GetTextTables(string commandText, SqlParameter[] commandParameters)
		{
			return GetDataTables(CommandType.Text, commandText, commandParameters);
		}

        private static void PrepareCommand(SqlCommand command, SqlConnection connection, SqlTransaction trans, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			// Only a closed connection is opened, so an open connection passed in through
			// ExecuteScalarWithConnection is reused as is.
			if (connection.State != ConnectionState.Open)
				connection.Open();

			command.Connection = connection;
			command.CommandText = commandText;
            command.CommandTimeout = 1000;//加入1000秒超时 如果太小就又会报请求超时
			// Every call in this class passes null, so commands run without a transaction.
			if (trans != null)
				command.Transaction = trans;

			command.CommandType = commandType;

			// A null array adds nothing; each parameter object is attached itself, not copied.
			if (commandParameters != null)
			{
                foreach (SqlParameter p in commandParameters)
                    command.Parameters.Add(p);
			}
		}

		public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand cmd = new SqlCommand();
			SqlConnection conn = new SqlConnection(connectionString);
			try
			{
				PrepareCommand(cmd, conn, null, commandType, commandText, commandParameters);
				// CloseConnection ties the connection's lifetime to the reader, so the caller must
				// close or dispose the returned reader to release it.
				SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
				cmd.Parameters.Clear();
				return rdr;
			}
			catch
			{
				// No using block guards this connection, so it is closed here before the exception
				// is rethrown.
				conn.Close();
				throw;
			}
		}

		public static DataSet GetDataSet(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			// Connection and command are disposed on exit; the returned DataSet is disconnected
			// and remains usable.
			using(SqlConnection conn = new SqlConnection(connectionString))
				using(SqlCommand cmd = new SqlCommand())
			{
				try
				{
					PrepareCommand(cmd, conn, null, commandType, commandText, commandParameters);
					SqlDataAdapter da = new SqlDataAdapter();
					DataSet ds = new DataSet();
					da.SelectCommand = cmd;
					da.Fill(ds);
					return ds;
			}
				catch
				{
					conn.Close();
					throw;
				}
			}
		}

		public static DataSet GetDataSetDefault(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			return GetDataSet(ConnectionString, commandType, commandText, commandParameters);
		}

        public static DataSet GetStoredProcedureDataSet(string spName, SqlParameter[] parameterValues)
		{
			return GetDataSet(ConnectionString, CommandType.StoredProcedure, spName, parameterValues);

		}

		public static DataSet GetTextDataSet(string commandText, SqlParameter[] commandParameters)
		{
			return GetDataSet(ConnectionString, CommandType.Text, commandText, commandParameters);
		}

        /// <summary>
        /// 批量保存
        /// </summary>
        /// <param name="sqlStrings"></param>
        /// <param name="destinationTableNames"></param>
        /// <returns></returns>
        public static bool ExecuteBatchWithBulkCopy(List<string> sqlStrings, System.Collections.Generic.Dictionary<DataTable, string> destinationTableNames)
        {
            // The statements and bulk copies share one transaction: either all are committed, or
            // on any exception all are rolled back and false is returned.
            SqlConnection dbConnection = new SqlConnection(SqlDataAccess.SqlHelper.ConnectionString);
            SqlCommand dbCommand = new SqlCommand();
            dbCommand.Connection = dbConnection;

            bool isok = true;

            try
            {
                dbConnection.Open();
                dbCommand.Transaction = dbConnection.BeginTransaction();
                foreach (string sql in sqlStrings)
                {
                    // Blank statements are skipped, and a statement affecting zero rows does not
                    // stop the batch.
                    if (sql.Trim().Length == 0)
                    {
                    }
                    else
                    {
                        dbCommand.CommandText = sql;
                        if (dbCommand.ExecuteNonQuery() == 0)
                        {
                        } 
                    }
                }
                // isok is still true here, so the bulk copies always run after the statements.
                if (isok == true)
                {

                    foreach (DataTable dt in destinationTableNames.Keys)
                    {
                        DataColumnCollection columns = dt.Columns;
                        // CheckConstraints makes the server check constraints on copied rows, and
                        // passing the transaction keeps the copy inside it.
                        SqlBulkCopy sqlbulkcopy = new SqlBulkCopy(dbConnection, SqlBulkCopyOptions.CheckConstraints, dbCommand.Transaction);
                        sqlbulkcopy.DestinationTableName = destinationTableNames[dt].Trim();
                        for (int i = 0; i < dt.Columns.Count; i++)//设置映射关系                
                        {
                            // Source and destination columns are matched by identical names, so
                            // every DataTable column must exist under that name in the target
                            // table.
                            sqlbulkcopy.ColumnMappings.Add(columns[i].ColumnName, columns[i].ColumnName);
                        }
                        sqlbulkcopy.WriteToServer(dt);
                    }
                }

                dbCommand.Transaction.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The error only goes to Trace; callers see just the false result.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                if (dbCommand.Transaction != null)
                {
                    dbCommand.Transaction.Rollback();
                }
                isok = false;
            }
            finally
            {
                // The finally block also runs after the return in the try, closing the connection
                // in both outcomes.
                if (dbCommand.Transaction != null)
                {
                    dbCommand.Transaction = null;
                }
                dbConnection.Close();
            }
            return isok;
        }


        public static bool BulkCopyTables(System.Collections.Generic.Dictionary<DataTable, string> destinationTableNames)
        {
            // Same transaction and mapping rules as ExecuteBatchWithBulkCopy, but with no SQL
            // statements before the copies.
            SqlConnection dbConnection = new SqlConnection(SqlDataAccess.SqlHelper.ConnectionString);
            SqlCommand dbCommand = new SqlCommand();
            dbCommand.Connection = dbConnection;

            bool isok = true;

            try
            {
                dbConnection.Open();
                dbCommand.Transaction = dbConnection.BeginTransaction();

                foreach (DataTable dt in destinationTableNames.Keys)
                {
                    DataColumnCollection columns = dt.Columns;
                    SqlBulkCopy sqlbulkcopy = new SqlBulkCopy(dbConnection, SqlBulkCopyOptions.CheckConstraints, dbCommand.Transaction);
                    sqlbulkcopy.DestinationTableName = destinationTableNames[dt].Trim();
                    for (int i = 0; i < dt.Columns.Count; i++)//设置映射关系                
                    {
                        sqlbulkcopy.ColumnMappings.Add(columns[i].ColumnName, columns[i].ColumnName);
                    }
                    sqlbulkcopy.WriteToServer(dt);
                }

                dbCommand.Transaction.Commit();
                return true;
            }
            catch (Exception e)
            {
                // The error is shown in a modal Windows Forms message box, which blocks the
                // calling thread until dismissed, before the rollback happens.
                MessageBox.Show(e.ToString());
                if (dbCommand.Transaction != null)
                {
                    dbCommand.Transaction.Rollback();
                }
                isok = false;
            }
            finally
            {
                if (dbCommand.Transaction != null)
                {
                    dbCommand.Transaction = null;
                }
                dbConnection.Close();
            }
            return isok;
        }

        /// <summary>
        /// 存储过程的批量保存
        /// </summary>
        /// <param name="sqlString"></param>
        /// <param name="dataTable"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public static bool BulkCopyWithScalarColumn(string sqlString, DataTable dataTable
           , string TableName)
        {
            // Runs sqlString inside the transaction, takes the first cell of its first result
            // table as the BarCode value, stamps it on every row and bulk-copies the table, e.g. a
            // query returning "X1" sets BarCode to "X1" on all rows.
            SqlConnection dbConnection = new SqlConnection(SqlDataAccess.SqlHelper.ConnectionString);
            SqlCommand dbCommand = new SqlCommand();
            dbCommand.Connection = dbConnection;

            bool isok = true;

            try
            {
                dbConnection.Open();
                dbCommand.Transaction = dbConnection.BeginTransaction();
                dbCommand.CommandText = sqlString;
                SqlDataAdapter da = new SqlDataAdapter();
                DataSet ds = new DataSet();
                da.SelectCommand = dbCommand;
                da.Fill(ds);
                // An empty result throws here, and dataTable must have a BarCode column; either
                // failure reaches the catch and rolls back.
                string Barcode = Convert.ToString(ds.Tables[0].Rows[0][0]);
                if (isok == true)
                {
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        // This edits the caller's DataTable in place, so the new values remain
                        // even if the copy fails.
                        dataTable.Rows[i]["BarCode"] = Barcode;
                    }
                    DataColumnCollection columns = dataTable.Columns;
                    SqlBulkCopy sqlbulkcopy = new SqlBulkCopy(dbConnection, SqlBulkCopyOptions.CheckConstraints, dbCommand.Transaction);
                    sqlbulkcopy.DestinationTableName = TableName.Trim();
                    for (int i = 0; i < dataTable.Columns.Count; i++)//设置映射关系                
                    {
                        sqlbulkcopy.ColumnMappings.Add(columns[i].ColumnName, columns[i].ColumnName);
                    }
                    sqlbulkcopy.WriteToServer(dataTable);
                }

                dbCommand.Transaction.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (dbCommand.Transaction != null)
                {
                    dbCommand.Transaction.Rollback();
                }

                // The new Exception carries only the original message, so the original type and
                // stack trace are not kept.
                throw new Exception("调用储存过程时，出现异常" + ex.Message);
            }
            finally
            {
                if (dbCommand.Transaction != null)
                {
                    dbCommand.Transaction = null;
                }
                dbConnection.Close();
            }
        }

        /// <summary>
        /// 批量保存
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="TableName"></param>
        /// <param name="ColumnArray"></param>
        /// <returns></returns>
        public static bool BulkCopyTable(DataTable dataTable,string TableName,DataColumnCollection ColumnArray)
        {
            // Opened before the try, so a connection failure is thrown to the caller instead of
            // becoming false.
            SqlConnection dbConnection = new SqlConnection(SqlDataAccess.SqlHelper.ConnectionString);
            dbConnection.Open();
            bool isok = true;
            try
            {
                // No transaction is used here, unlike the other bulk-copy methods.
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(dbConnection))
                {
                    // Rows are sent 1000 at a time and the copy may take at most 60 seconds;
                    // NotifyAfter only matters to a SqlRowsCopied handler, and none is attached
                    // here.
                    bulkCopy.BatchSize = 1000;
                    bulkCopy.BulkCopyTimeout = 60;
                    bulkCopy.NotifyAfter = 10000;
                    bulkCopy.DestinationTableName = TableName;
                    //3.1如果您的源数据和目标的数据的架构相同，      可以省略，  则无此步骤；如果架构不同，  就必须设置
                    //这也是目标表中有IDENTITY列时必须要进行映射的原因，  此列在目录表中出现，  但却没有包含在我们的源数据中，  因此SqlBulkCopy不知道该列的独特性
                    //源数据的列集合与目标表的列集合SqlBulkCopy需要一个   方法将源数据列集合映射到目标列集合。
                    for (int i = 0; i < ColumnArray.Count; i++)
                    {
                        // Names come from ColumnArray, not dataTable.Columns, so each name must
                        // exist both in dataTable and in the destination table.
                        bulkCopy.ColumnMappings.Add(ColumnArray[i].ColumnName, ColumnArray[i].ColumnName);
                    }
                    //3.3将数据写到工作表中
                    bulkCopy.WriteToServer(dataTable);
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and reported as false; the connection is disposed in finally
                // either way.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                isok = false;
            }
            finally
            {
                dbConnection.Dispose();
            }
            return isok;
        }


		public static DataView GetSortedDataView(string connectionString, string sortColumn, string sortDirection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			using(SqlConnection conn = new SqlConnection(connectionString))
				using(SqlCommand cmd = new SqlCommand())
			{
				try
				{
					PrepareCommand(cmd, conn, null, commandType, commandText, commandParameters);
					SqlDataAdapter da = new SqlDataAdapter();
					DataSet ds = new DataSet();
					da.SelectCommand = cmd;
					da.Fill(ds);
					// The DefaultView of the first table stays valid after the connection closes
					// because the table is held in memory.
					DataView dv = ds.Tables[0].DefaultView;
					// The sort expression is the column and direction joined by a space, e.g.
					// "Name" and "DESC" give "Name DESC".
					dv.Sort = sortColumn + " " + sortDirection;
					return dv;
			}
			catch
			{
				conn.Close();
				throw;
			}
			}
		}


		public static object ExecuteScalarDefault(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			return ExecuteScalar(ConnectionString, commandType, commandText, commandParameters);
		}

		public static object ExecuteStoredProcedureScalar(string spName, SqlParameter[] parameterValues)
		{
			return ExecuteScalar(ConnectionString, CommandType.StoredProcedure, spName, parameterValues);
		}

		public static object ExecuteTextScalar(string commandText, SqlParameter[] commandParameters)
		{
			return ExecuteScalar(ConnectionString, CommandType.Text, commandText, commandParameters);
		}

        public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                PrepareCommand(cmd, conn, null, commandType, commandText, commandParameters);
                // Returns the first column of the first row, or null when the query returns no
                // rows.
                object val = cmd.ExecuteScalar();

                cmd.Parameters.Clear();

                return val;
            }
        }

        /// <summary>
        /// The caller owns this connection: it is opened if closed, but never closed or disposed
        /// here.
        /// </summary>
        public static object ExecuteScalarWithConnection(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();

            PrepareCommand(cmd, connection, null, commandType, commandText, commandParameters);

            object val = cmd.ExecuteScalar();

            cmd.Parameters.Clear();

            return val;
        }

		public static void CacheParameters(string cacheKey, SqlParameter[] commandParameters)
		{
			// Stores the array itself under the key, replacing any earlier entry.
			parmCache[cacheKey] = commandParameters;
		}

		public static SqlParameter[] GetCachedParameters(string cacheKey)
		{
			SqlParameter[] cachedParms = (SqlParameter[])parmCache[cacheKey];

			if (cachedParms == null)
				return null;

			// A missing key gives null; otherwise each parameter is cloned, so callers get fresh
			// objects they can add to a new command without touching the cached ones.
			SqlParameter[] clonedParms = new SqlParameter[cachedParms.Length];

			for(int i = 0, j = cachedParms.Length; i < j; i++)
				clonedParms[i] = (SqlParameter)((ICloneable)cachedParms[i]).Clone();

			return clonedParms;
		}

        public static bool ExistsText(string sql)
        {
            // Convert.ToInt32 turns a null result (no rows) into 0, so that reports false, and any
            // non-zero value reports true.
            int Count = Convert.ToInt32(ExecuteScalar(SqlDataAccess.SqlHelper.ConnectionString, CommandType.Text, sql, null));
            if (Count == 0)
            {
                return false;
            }
            return true;
        }

        public static bool Exists(string sqlstr, SqlParameter[] sqlParameter)
        {
            // Same count check as ExistsText, but with the given parameters bound.
            int Count = Convert.ToInt32(ExecuteScalar(SqlDataAccess.SqlHelper.ConnectionString, CommandType.Text, sqlstr, sqlParameter));
            if (Count == 0)
            {
                return false;
            }
            return true;
        }
	}
}
