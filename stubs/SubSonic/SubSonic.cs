// Stand-in for SubSonic 2 (not served by any registry): only the members the project calls.
// It builds SQL text from the query builder and runs it with Npgsql on the PostgreSQL server that
// stands in for SQL Server. Each value is bound as the type of the column it is compared with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Npgsql;

namespace SubSonic
{
    public class TableSchema
    {
        /// <summary>A table: its name, the connection that holds it and its columns; the first column is the key.</summary>
        public class Table
        {
            public string Name { get; }
            public string ConnectionString { get; }
            public List<TableColumn> Columns { get; } = new List<TableColumn>();

            public Table(string name, string connectionString, params (string Name, Type Type)[] columns)
            {
                Name = name;
                ConnectionString = connectionString;
                foreach (var c in columns)
                    Columns.Add(new TableColumn(this, c.Name, c.Type));
            }

            /// <summary>
            /// The first column listed is taken as the key here, whatever the table; SubSonic 2
            /// takes the column flagged as the primary key.
            /// </summary>
            public TableColumn PrimaryKey => Columns[0];

            public TableColumn GetColumn(string name) =>
                Columns.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public class TableColumn
        {
            public Table Table { get; }
            public string Name { get; }
            public Type Type { get; }

            public TableColumn(Table table, string name, Type type)
            {
                Table = table;
                Name = name;
                Type = type;
            }

            public string QualifiedName => Table.Name + "." + Name;

            /// <summary>The value as this column's type, as SQL Server converts it.</summary>
            internal object ComoTipoDaColuna(object value) =>
                value == null || value is DBNull ? DBNull.Value : Convert.ChangeType(value, Type);
        }
    }

    internal static class Sql
    {
        internal static DataTable Executar(string connectionString, string sql, IList<object> parametros)
        {
            using var conexao = new NpgsqlConnection(connectionString);
            using var comando = new NpgsqlCommand(sql, conexao);
            for (int i = 0; i < parametros.Count; i++)
                comando.Parameters.AddWithValue("p" + i, parametros[i]);
            var tabela = new DataTable();
            new NpgsqlDataAdapter(comando).Fill(tabela);
            return tabela;
        }
    }

    public class Select : SqlQuery
    {
        public Select(params string[] columns) : base(columns) { }
    }

    public class SqlQuery
    {
        private readonly string[] colunas;
        private readonly List<TableSchema.Table> tabelas = new List<TableSchema.Table>();
        private readonly StringBuilder joins = new StringBuilder();
        private readonly List<string> condicoes = new List<string>();
        private readonly List<object> parametros = new List<object>();

        protected SqlQuery(string[] columns)
        {
            colunas = columns;
        }

        public SqlQuery From(TableSchema.Table table)
        {
            tabelas.Add(table);
            return this;
        }

        public SqlQuery InnerJoin(TableSchema.TableColumn joinColumn, TableSchema.TableColumn fromColumn)
        {
            tabelas.Add(joinColumn.Table);
            joins.Append(" INNER JOIN " + joinColumn.Table.Name + " ON " + joinColumn.QualifiedName + " = " + fromColumn.QualifiedName);
            return this;
        }

        public Constraint Where(string columnName) => new Constraint(this, columnName);

        public Constraint And(string columnName) => new Constraint(this, columnName);

        internal SqlQuery Condicao(string coluna, string operador, IEnumerable valores, bool lista)
        {
            var tipo = tabelas.Select(t => t.GetColumn(coluna)).FirstOrDefault(c => c != null);
            var nomes = new List<string>();
            foreach (var v in valores)
            {
                nomes.Add("@p" + parametros.Count);
                parametros.Add(tipo == null ? v : tipo.ComoTipoDaColuna(v));
            }
            condicoes.Add(coluna + " " + operador + " " + (lista ? "(" + string.Join(", ", nomes) + ")" : nomes[0]));
            return this;
        }

        public string BuildSqlStatement()
        {
            // Names go into the SQL bare, with no brackets or schema prefix, where SubSonic 2
            // writes them in brackets, such as [dbo].[Turma].
            var sql = "SELECT " + (colunas.Length == 0 ? "*" : string.Join(", ", colunas)) + " FROM " + tabelas[0].Name + joins;
            if (condicoes.Any())
                sql += " WHERE " + string.Join(" AND ", condicoes);
            return sql + "\n";
        }

        public DataSet ExecuteDataSet()
        {
            var ds = new DataSet();
            ds.Tables.Add(Sql.Executar(tabelas[0].ConnectionString, BuildSqlStatement(), parametros));
            return ds;
        }

        public TList ExecuteAsCollection<TList>() where TList : IActiveList, new()
        {
            var lista = new TList();
            lista.Load(ExecuteDataSet().Tables[0]);
            return lista;
        }
    }

    public class Constraint
    {
        private readonly SqlQuery query;
        private readonly string coluna;

        internal Constraint(SqlQuery query, string columnName)
        {
            this.query = query;
            coluna = columnName;
        }

        public SqlQuery IsEqualTo(object value) => query.Condicao(coluna, "=", new[] { value }, false);
        public SqlQuery IsNotEqualTo(object value) => query.Condicao(coluna, "<>", new[] { value }, false);
        public SqlQuery Like(string value) => query.Condicao(coluna, "LIKE", new[] { value }, false);
        public SqlQuery In(IEnumerable values) => query.Condicao(coluna, "IN", values, true);
        public SqlQuery In(params object[] values) => query.Condicao(coluna, "IN", values, true);
        public SqlQuery NotIn(params object[] values) => query.Condicao(coluna, "NOT IN", values, true);
    }

    /// <summary>A row of a table; IsNew until a row is loaded into it.</summary>
    public abstract class ActiveRecord<T> where T : ActiveRecord<T>, new()
    {
        private readonly TableSchema.Table schema;
        private readonly Dictionary<string, object> valores = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public bool IsNew { get; private set; } = true;

        protected ActiveRecord(TableSchema.Table schema)
        {
            this.schema = schema;
        }

        protected ActiveRecord(TableSchema.Table schema, object keyValue) : this(schema, schema.PrimaryKey.Name, keyValue) { }

        protected ActiveRecord(TableSchema.Table schema, string columnName, object columnValue) : this(schema)
        {
            var tabela = new Select().From(schema).Where(columnName).IsEqualTo(columnValue).ExecuteDataSet().Tables[0];
            if (tabela.Rows.Count > 0)
                Load(tabela.Rows[0]);
        }

        public TableSchema.Table GetSchema() => schema;

        internal void Load(DataRow row)
        {
            foreach (DataColumn c in row.Table.Columns)
                valores[c.ColumnName] = row[c];
            IsNew = false;
        }

        protected TValue GetColumnValue<TValue>(string columnName)
        {
            valores.TryGetValue(columnName, out var v);
            return v == null || v is DBNull ? default : (TValue)Convert.ChangeType(v, typeof(TValue));
        }

        protected bool HasValue(string columnName) => valores.TryGetValue(columnName, out var v) && !(v is DBNull);
    }

    public interface IActiveList
    {
        void Load(DataTable table);
    }

    public class ActiveList<T, TList> : List<T>, IActiveList where T : ActiveRecord<T>, new() where TList : ActiveList<T, TList>
    {
        public void Load(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                item.Load(row);
                Add(item);
            }
        }

        /// <summary>Loads every row of the table.</summary>
        public TList Load()
        {
            Load(new Select().From(new T().GetSchema()).ExecuteDataSet().Tables[0]);
            return (TList)this;
        }
    }
}
