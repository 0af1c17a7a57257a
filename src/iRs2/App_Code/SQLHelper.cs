/*
 * Runs SQLite statements with positional ? parameters, opening and disposing a new connection for
 * every call, and returns query rows as column-name dictionaries or the affected row count.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

//数据访问(SQLite),参数按位置用?表示
public class SQLHelper
{
    /// <summary>
    /// Must be set before the first Query or Execute, since every call builds its connection from
    /// this value.
    /// </summary>
    public static string ConnectionString = "";

    private static SqliteCommand CreateCommand(SqliteConnection objConnection, string strSQL, object[] objParams)
    {
        SqliteCommand objCommand = new SqliteCommand(strSQL, objConnection);
        // Parameters are added unnamed in array order, so the nth value binds to the nth ? and the
        // counts must match the SQL.
        foreach (object objParam in objParams)
        {
            SqliteParameter objParameter = new SqliteParameter();
            objParameter.Value = objParam;
            objCommand.Parameters.Add(objParameter);
        }
        return objCommand;
    }

    //查询,每行为列名到值的字典(DBNull为null)
    public static List<Dictionary<string, object>> Query(string strSQL, params object[] objParams)
    {
        List<Dictionary<string, object>> lstRows = new List<Dictionary<string, object>>();
        using (SqliteConnection objConnection = new SqliteConnection(ConnectionString))
        {
            objConnection.Open();
            using (SqliteDataReader objReader = CreateCommand(objConnection, strSQL, objParams).ExecuteReader())
            {
                while (objReader.Read())
                {
                    Dictionary<string, object> objRow = new Dictionary<string, object>();
                    for (int i = 0; i < objReader.FieldCount; i++)
                    {
                        // Keys are the column names from the reader; if a SELECT yields two
                        // columns with the same name, the later one overwrites the earlier in the
                        // row.
                        objRow[objReader.GetName(i)] = objReader.IsDBNull(i) ? null : objReader.GetValue(i);
                    }
                    lstRows.Add(objRow);
                }
            }
        }
        return lstRows;
    }

    //执行,返回影响的行数
    public static int Execute(string strSQL, params object[] objParams)
    {
        using (SqliteConnection objConnection = new SqliteConnection(ConnectionString))
        {
            objConnection.Open();
            // The count is returned from inside the using block, so the connection is disposed
            // only after ExecuteNonQuery has finished.
            return CreateCommand(objConnection, strSQL, objParams).ExecuteNonQuery();
        }
    }
}
