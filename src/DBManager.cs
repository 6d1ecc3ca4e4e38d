using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

/// <summary>
/// Runs the page's commands on one connection. The connection string and its providerName come
/// from Web.config, and connection, commands, parameters and adapters from that provider's factory.
/// </summary>
public class DBManager : IDisposable
{
    private readonly ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["LabReports"];
    private readonly DbProviderFactory factory;
    private DbConnection connection;
    private DbCommand command;

    public DBManager()
    {
        factory = DbProviderFactories.GetFactory(settings.ProviderName);
    }

    public IDataReader DataReader { get; private set; }

    public IDbDataParameter[] Parameters { get; private set; }

    // Opens the connection if it is not open, after closing the reader of the previous command.
    public void Open()
    {
        CloseReader();
        if (connection == null)
        {
            connection = factory.CreateConnection();
            connection.ConnectionString = settings.ConnectionString;
        }
        if (connection.State != ConnectionState.Open)
        {
            connection.Open();
        }
    }

    public void Close()
    {
        CloseReader();
        if (connection != null)
        {
            connection.Close();
        }
    }

    public void Dispose()
    {
        Close();
        if (connection != null)
        {
            connection.Dispose();
            connection = null;
        }
        Parameters = null;
    }

    public void CreateParameters(int count)
    {
        Parameters = new IDbDataParameter[count];
    }

    public void AddParameters(int index, string name, object value, ParameterDirection direction, int size)
    {
        DbParameter parameter = factory.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value;
        parameter.Direction = direction;
        parameter.Size = size;
        Parameters[index] = parameter;
    }

    public DataSet ExecuteDataSet(CommandType commandType, string commandText)
    {
        DbDataAdapter adapter = factory.CreateDataAdapter();
        adapter.SelectCommand = PrepareCommand(commandType, commandText);
        DataSet dataSet = new DataSet();
        adapter.Fill(dataSet);
        return dataSet;
    }

    public IDataReader ExecuteReader(CommandType commandType, string commandText)
    {
        DataReader = PrepareCommand(commandType, commandText).ExecuteReader();
        return DataReader;
    }

    public object ExecuteScalar(CommandType commandType, string commandText)
    {
        return PrepareCommand(commandType, commandText).ExecuteScalar();
    }

    public int ExecuteNonQuery(CommandType commandType, string commandText)
    {
        return PrepareCommand(commandType, commandText).ExecuteNonQuery();
    }

    // A new command on the open connection, carrying the parameters made since the last Dispose;
    // the previous command gives them up, as a parameter belongs to one command at a time.
    private DbCommand PrepareCommand(CommandType commandType, string commandText)
    {
        if (command != null)
        {
            command.Parameters.Clear();
        }
        command = factory.CreateCommand();
        command.Connection = connection;
        command.CommandType = commandType;
        command.CommandText = commandText;
        if (Parameters != null)
        {
            foreach (IDbDataParameter parameter in Parameters)
            {
                command.Parameters.Add(parameter);
            }
        }
        return command;
    }

    private void CloseReader()
    {
        if (DataReader != null && !DataReader.IsClosed)
        {
            DataReader.Close();
        }
    }
}
