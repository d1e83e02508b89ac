// Stand-in for Microsoft's Data Access Application Block SqlHelper (SQL Server), which this code
// calls but does not hold. It has only the overloads the code calls, and runs the named procedure
// (or the given SQL text) on MariaDB through MySqlConnector. As SqlClient does, it skips null
// slots of a parameter array, sends null as NULL, converts a string value to the parameter's type,
// copies output parameters back, and sends NULL for a procedure parameter the caller leaves out.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using MySqlConnector;

public sealed class SqlHelper
{
    private SqlHelper() { }

    public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return Run(connectionString, commandType, commandText, commandParameters, cmd =>
        {
            DataSet ds = new DataSet();
            new MySqlDataAdapter(cmd).Fill(ds);
            return ds;
        });
    }

    public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return ExecuteDataset(connection.ConnectionString, commandType, commandText, commandParameters);
    }

    public static DataSet ExecuteDataset(string connectionString, string spName, params object[] parameterValues)
    {
        return ExecuteDataset(connectionString, CommandType.StoredProcedure, spName, ToParameters(connectionString, spName, parameterValues));
    }

    public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return Run(connectionString, commandType, commandText, commandParameters, cmd => cmd.ExecuteNonQuery());
    }

    public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return ExecuteNonQuery(connection.ConnectionString, commandType, commandText, commandParameters);
    }

    public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
    {
        return ExecuteNonQuery(connectionString, CommandType.StoredProcedure, spName, ToParameters(connectionString, spName, parameterValues));
    }

    public static object ExecuteScalar(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        return Run(connection.ConnectionString, commandType, commandText, commandParameters, cmd => cmd.ExecuteScalar());
    }

    /// <summary>The reader owns the connection: closing the reader closes it.</summary>
    public static IDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
    {
        MySqlConnection connection = Connect(connectionString);
        try
        {
            connection.Open();
            MySqlCommand cmd = Prepare(connection, commandType, commandText, commandParameters);
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch
        {
            connection.Dispose();
            throw;
        }
    }

    private static T Run<T>(string connectionString, CommandType commandType, string commandText, SqlParameter[] commandParameters, Func<MySqlCommand, T> execute)
    {
        using (MySqlConnection connection = Connect(connectionString))
        {
            connection.Open();
            MySqlCommand cmd = Prepare(connection, commandType, commandText, commandParameters);
            T result = execute(cmd);
            foreach (SqlParameter p in commandParameters ?? new SqlParameter[0])
            {
                if (p != null && p.Direction != ParameterDirection.Input)
                    p.Value = cmd.Parameters[Name(p.ParameterName)].Value;
            }
            return result;
        }
    }

    /// <summary>
    /// A connection that enlists in the caller's System.Transactions scope, as SqlClient's does (the
    /// scope's connections, opened one after another, share one session), except in the web host
    /// (ASP.NET marks its domain): the service uses no scope, and Mono's host can leave one on a
    /// worker thread at start, which would keep every later call on that thread in one XA
    /// transaction that never ends, holding its locks.
    /// </summary>
    private static MySqlConnection Connect(string connectionString)
    {
        return new MySqlConnection(new MySqlConnectionStringBuilder(connectionString) { AutoEnlist = AppDomain.CurrentDomain.GetData(".appDomain") == null }.ConnectionString);
    }

    private static MySqlCommand Prepare(MySqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
    {
        MySqlCommand cmd = new MySqlCommand(commandType == CommandType.StoredProcedure ? Procedure(commandText) : commandText, connection);
        cmd.CommandType = commandType;
        // No client-side timeout: in the Mono web host MySqlConnector's timer cancelled commands
        // that had finished (KILL QUERY), leaving their writes in an open transaction. The
        // server's lock-wait timeout still bounds a wait.
        cmd.CommandTimeout = 0;
        foreach (SqlParameter p in commandParameters ?? new SqlParameter[0])
        {
            if (p == null || cmd.Parameters.Contains(Name(p.ParameterName)))
                continue;
            MySqlParameter mp = new MySqlParameter(Name(p.ParameterName), Convert(p));
            mp.Direction = p.Direction;
            cmd.Parameters.Add(mp);
        }
        if (commandType == CommandType.StoredProcedure)
        {
            foreach (string name in Derive(connection, cmd.CommandText))
            {
                if (!cmd.Parameters.Contains(name))
                    cmd.Parameters.AddWithValue(name, DBNull.Value);
            }
        }
        return cmd;
    }

    /// <summary>The procedure's parameter names, in order.</summary>
    private static string[] Derive(MySqlConnection connection, string procedure)
    {
        MySqlCommand cmd = new MySqlCommand(procedure, connection);
        cmd.CommandType = CommandType.StoredProcedure;
        MySqlCommandBuilder.DeriveParameters(cmd);
        List<string> names = new List<string>();
        foreach (MySqlParameter p in cmd.Parameters)
            names.Add(Name(p.ParameterName));
        return names.ToArray();
    }

    /// <summary>Values given in the procedure's parameter order; a parameter object gives its value.</summary>
    private static SqlParameter[] ToParameters(string connectionString, string spName, object[] parameterValues)
    {
        string[] names;
        using (MySqlConnection connection = Connect(connectionString))
        {
            connection.Open();
            names = Derive(connection, Procedure(spName));
        }
        SqlParameter[] result = new SqlParameter[names.Length];
        for (int i = 0; i < names.Length && i < (parameterValues ?? new object[0]).Length; i++)
        {
            object value = parameterValues[i] is IDataParameter ? ((IDataParameter)parameterValues[i]).Value : parameterValues[i];
            result[i] = new SqlParameter("@" + names[i], value ?? DBNull.Value);
        }
        return result;
    }

    /// <summary>A procedure name without T-SQL's brackets, which SQL Server reads as quoting.</summary>
    private static string Procedure(string name)
    {
        return name.Replace("[", "").Replace("]", "");
    }

    private static string Name(string parameterName)
    {
        return parameterName.TrimStart('@', '?');
    }

    private static object Convert(SqlParameter p)
    {
        object value = p.Value;
        if (value == null || value == DBNull.Value)
            return DBNull.Value;
        string text = value as string;
        if (text == null)
            return value;
        switch (p.DbType)
        {
            case DbType.Int16: case DbType.Int32: case DbType.Int64: case DbType.Byte:
            case DbType.Decimal: case DbType.Double: case DbType.Single: case DbType.Currency:
            case DbType.DateTime: case DbType.Date: case DbType.DateTime2: case DbType.Boolean:
                Type type = p.DbType == DbType.Currency ? typeof(decimal) : p.DbType == DbType.Date || p.DbType == DbType.DateTime2 ? typeof(DateTime) : Type.GetType("System." + p.DbType);
                return System.Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
            default:
                return text;
        }
    }
}
