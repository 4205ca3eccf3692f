// Stand-in for SisoDb (not served by any registry): only the members the project calls.
// Each document is kept as JSON in one table of the PostgreSQL server that stands in for SQL Server;
// Insert gives a new document the next Id of its type's counter (never given twice); queries load the type's documents and filter
// them in memory, so computed properties (not stored) can be filtered on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Npgsql;
using SisoDb.Linq;

namespace SisoDb.Sql2005
{
    public class Sql2005ConnectionInfo
    {
        public string ConnectionString { get; }

        public Sql2005ConnectionInfo(string connectionString)
        {
            ConnectionString = connectionString;
        }
    }

    public class Sql2005DbFactory
    {
        public ISisoDatabase CreateDatabase(Sql2005ConnectionInfo connectionInfo, object settings)
        {
            return new BaseDeDados(connectionInfo.ConnectionString);
        }
    }
}

namespace SisoDb
{
    public interface ISisoDatabase
    {
        ISession BeginSession();
        void InitializeExisting();
        IDbMaintenance Maintenance { get; }
    }

    public interface IDbMaintenance
    {
        /// <summary>Deletes every document and the ids given so far.</summary>
        void Reset();
    }

    public interface ISession : IDisposable
    {
        void Insert<T>(T item) where T : class;
        void Update<T>(T item) where T : class;
        void DeleteById<T>(object id) where T : class;
        ISisoQueryable<T> Query<T>() where T : class;
    }

    internal class BaseDeDados : ISisoDatabase, IDbMaintenance, ISession
    {
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IgnoreReadOnlyProperties = true };
        private readonly NpgsqlDataSource servidor;

        internal BaseDeDados(string connectionString)
        {
            servidor = NpgsqlDataSource.Create(connectionString);
        }

        public IDbMaintenance Maintenance => this;
        /// <summary>
        /// The database itself serves as the session, and Dispose does nothing, so every Insert,
        /// Update and DeleteById is written as soon as it is called; in SisoDb a session is a unit
        /// of work whose changes are committed when it is disposed.
        /// </summary>
        public ISession BeginSession() => this;
        public void Dispose() { }

        public void InitializeExisting()
        {
            Executar("create table if not exists sisodb_documentos (tipo varchar(200) not null, id int not null, json text not null, primary key (tipo, id))");
            Executar("create table if not exists sisodb_ids (tipo varchar(200) primary key, ultimo int not null)");
        }

        public void Reset()
        {
            Executar("delete from sisodb_documentos");
            Executar("delete from sisodb_ids");
        }

        public void Insert<T>(T item) where T : class
        {
            int id;
            using (var cmd = Comando("insert into sisodb_ids (tipo, ultimo) values (@tipo, 1) on conflict (tipo) do update set ultimo = sisodb_ids.ultimo + 1 returning ultimo", ("tipo", typeof(T).Name)))
                id = (int)cmd.ExecuteScalar();
            typeof(T).GetProperty("Id").SetValue(item, id);
            Executar("insert into sisodb_documentos (tipo, id, json) values (@tipo, @id, @json)",
                ("tipo", typeof(T).Name), ("id", id), ("json", JsonSerializer.Serialize(item, Json)));
        }

        public void Update<T>(T item) where T : class =>
            Executar("update sisodb_documentos set json = @json where tipo = @tipo and id = @id",
                ("tipo", typeof(T).Name), ("id", typeof(T).GetProperty("Id").GetValue(item)), ("json", JsonSerializer.Serialize(item, Json)));

        public void DeleteById<T>(object id) where T : class =>
            Executar("delete from sisodb_documentos where tipo = @tipo and id = @id", ("tipo", typeof(T).Name), ("id", Convert.ToInt32(id)));

        public ISisoQueryable<T> Query<T>() where T : class
        {
            var documentos = new List<T>();
            using (var cmd = Comando("select json from sisodb_documentos where tipo = @tipo order by id", ("tipo", typeof(T).Name)))
            using (var leitor = cmd.ExecuteReader())
                while (leitor.Read())
                    documentos.Add(JsonSerializer.Deserialize<T>(leitor.GetString(0), Json));
            return new Consulta<T>(documentos);
        }

        private NpgsqlCommand Comando(string sql, params (string Nome, object Valor)[] parametros)
        {
            var cmd = servidor.CreateCommand(sql);
            foreach (var p in parametros)
                cmd.Parameters.AddWithValue(p.Nome, p.Valor);
            return cmd;
        }

        private void Executar(string sql, params (string Nome, object Valor)[] parametros)
        {
            using var cmd = Comando(sql, parametros);
            cmd.ExecuteNonQuery();
        }
    }
}

namespace SisoDb.Linq
{
    public interface ISisoQueryable<T>
    {
        ISisoQueryable<T> Where(Func<T, bool> predicate);
        IList<T> ToList();
        T FirstOrDefault();
    }

    internal class Consulta<T> : ISisoQueryable<T>
    {
        private readonly IEnumerable<T> documentos;

        internal Consulta(IEnumerable<T> documentos)
        {
            this.documentos = documentos;
        }

        public ISisoQueryable<T> Where(Func<T, bool> predicate) => new Consulta<T>(documentos.Where(predicate));
        public IList<T> ToList() => documentos.ToList();
        public T FirstOrDefault() => documentos.FirstOrDefault();
    }
}
