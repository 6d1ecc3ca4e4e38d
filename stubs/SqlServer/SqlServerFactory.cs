// Stand-in for SQL Server and its ADO.NET client, for machines that cannot have SQL Server.
// A DbProviderFactory, registered in the site's Web.config, that hands every command to MariaDB
// through MySqlConnector. Of T-SQL it does only what SQL Server would do with the statements the
// report page sends and MariaDB does not: CONVERT(VARCHAR(n), date, 106), "select top N * from
// split(list, ',')" inside in( ), and date strings compared with a date column, read as SQL Server
// (us_english) reads them. Stored procedures pass through by name with their OUTPUT values.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();

        public override DbConnection CreateConnection() { return new MySqlConnection(); }
        public override DbCommand CreateCommand() { return new SqlServerCommand(); }
        public override DbParameter CreateParameter() { return new MySqlParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new SqlServerDataAdapter(); }
    }

    public sealed class SqlServerDataAdapter : DbDataAdapter
    {
    }

    // A MySqlCommand whose text is turned from T-SQL into MariaDB's SQL when it runs.
    public sealed class SqlServerCommand : DbCommand
    {
        private static readonly CultureInfo SqlServerLanguage = CultureInfo.GetCultureInfo("en-US");
        private static readonly Regex Convert106 = new Regex(@"CONVERT\s*\(\s*VARCHAR\s*\(\s*\d+\s*\)\s*,\s*([\w.]+)\s*,\s*106\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex TopOfSplit = new Regex(@"select\s+top\s+(\d+)\s+\*\s+from\s+split\s*\(\s*([\w.]+)\s*,\s*'(.)'\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex DateComparison = new Regex(@"(\w*Date)\s*(<=|>=|<>|=|<|>)\s*'([^']*)'", RegexOptions.IgnoreCase);

        private readonly MySqlCommand inner = new MySqlCommand();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        protected override DbConnection DbConnection { get { return inner.Connection; } set { inner.Connection = (MySqlConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (MySqlTransaction)value; } }
        public override bool DesignTimeVisible { get; set; }

        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Ready().ExecuteReader(behavior); }
        public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Ready().ExecuteScalar(); }

        private MySqlCommand Ready()
        {
            inner.CommandText = CommandType == CommandType.Text ? Translate(CommandText) : CommandText;
            return inner;
        }

        private static string Translate(string sql)
        {
            sql = Convert106.Replace(sql, "DATE_FORMAT($1, '%d %b %Y')");
            sql = TopOfSplit.Replace(sql, "select split.item from json_table(concat('[\"', replace($2, '$3', '\",\"'), '\"]'), '$$[*]'"
                + " columns(position for ordinality, item varchar(100) path '$$')) split where split.position <= $1");
            return DateComparison.Replace(sql, match =>
            {
                DateTime date;
                if (!DateTime.TryParse(match.Groups[3].Value, SqlServerLanguage, DateTimeStyles.None, out date))
                {
                    return match.Value;
                }
                return match.Groups[1].Value + " " + match.Groups[2].Value + " '" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            });
        }
    }
}
