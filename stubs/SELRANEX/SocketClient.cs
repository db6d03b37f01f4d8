// Stand-in for the SELRANEX application server client: instead of sending the datagram to the
// application server, which runs it on the MES Oracle database, it runs each command itself on
// PostgreSQL, turning the Oracle forms that the module's SQL uses into PostgreSQL's.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;
using SELRANEX.BaseObject;

namespace SELRANEX.APClient
{
    public class SocketClient
    {
        private readonly string connectionString;

        public SocketClient(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public Datagram SendDatagram(Datagram datagram)
        {
            try
            {
                using (var connection = new NpgsqlConnection(connectionString))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        for (int i = 0; i < datagram.ResultCount; i++)
                            datagram[i].Value = Run(connection, datagram[i]);
                        transaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                datagram.Tag = TResult.Fail;
                datagram.Exception.Add(e);
            }
            return datagram;
        }

        private static DataTable Run(NpgsqlConnection connection, ParameterCollection command)
        {
            var inputs = command.Where(p => p.Direction == TDirection.Input).ToList();
            string sql = command.CommandType == TCmdType.StoreProcedure
                ? "select * from " + command.CommandText + "(" + string.Join(", ", inputs.Select(p => p.Name + " => :" + p.Name)) + ")"
                : ToPostgreSql(command.CommandText);
            using (var npgsqlCommand = new NpgsqlCommand(sql, connection))
            {
                foreach (Parameter p in inputs)
                    npgsqlCommand.Parameters.Add(new NpgsqlParameter(p.Name, NpgsqlDbType.Unknown) { Value = p.Value == null ? (object)DBNull.Value : p.Value.ToString() });
                using (var reader = npgsqlCommand.ExecuteReader())
                {
                    var table = new DataTable();
                    table.Load(reader);
                    return table;
                }
            }
        }

        // Oracle's nvl, sysdate, rownum = 1, (+) outer joins and unnamed derived tables, in PostgreSQL's words.
        private static string ToPostgreSql(string sql)
        {
            sql = Regex.Replace(sql, @"\bnvl\s*\(", "coalesce(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bsysdate\b", "localtimestamp(0)", RegexOptions.IgnoreCase);
            if (Regex.IsMatch(sql, @"\brownum\s*=\s*1\b", RegexOptions.IgnoreCase))
                sql = Regex.Replace(sql, @"\s+and\s+rownum\s*=\s*1\b", "", RegexOptions.IgnoreCase).TrimEnd() + " limit 1";
            sql = ToLeftJoins(sql);
            return NameDerivedTables(sql);
        }

        // "from a x, b y where x.k = y.k(+)" becomes "from a x left join b y on x.k = y.k where ...".
        private static string ToLeftJoins(string sql)
        {
            var outer = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            sql = Regex.Replace(sql, @"\s+and\s+([\w.]+)\s*=\s*(\w+)\.(\w+)\s*\(\+\)", m =>
            {
                outer[m.Groups[2].Value] = m.Groups[1].Value + " = " + m.Groups[2].Value + "." + m.Groups[3].Value;
                return "";
            }, RegexOptions.IgnoreCase);
            if (outer.Count == 0)
                return sql;
            Match from = Regex.Match(sql, @"\bfrom\s+(.*?)\s+where\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var tables = from.Groups[1].Value.Split(',').Select(t => t.Trim()).ToList();
            Func<string, string> alias = t => t.Split(' ').Last();
            string joined = string.Join(" cross join ", tables.Where(t => !outer.ContainsKey(alias(t))))
                + string.Concat(tables.Where(t => outer.ContainsKey(alias(t))).Select(t => " left join " + t + " on " + outer[alias(t)]));
            return sql.Substring(0, from.Groups[1].Index) + joined + sql.Substring(from.Groups[1].Index + from.Groups[1].Length);
        }

        // PostgreSQL wants an alias on each derived table.
        private static string NameDerivedTables(string sql)
        {
            int n = 0;
            foreach (Match m in Regex.Matches(sql, @"\bfrom\s*\(", RegexOptions.IgnoreCase).Cast<Match>().Reverse())
            {
                int depth = 0, i = m.Index + m.Length - 1;
                for (; i < sql.Length; i++)
                    if (sql[i] == '(') depth++;
                    else if (sql[i] == ')' && --depth == 0) break;
                if (Regex.IsMatch(sql.Substring(i + 1), @"^\s*($|\)|(where|group|order|union|limit)\b)", RegexOptions.IgnoreCase))
                    sql = sql.Insert(i + 1, " derived" + n++);
            }
            return sql;
        }
    }
}
