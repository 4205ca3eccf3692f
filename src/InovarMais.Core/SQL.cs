using System;
using System.Data;
using InovarMais.Core.Shared;
using Npgsql;

namespace InovarMais.Core.Shared
{
    public enum BdItem
    {
        MudancaEscola,
        InovarMais,
        DataWarehouse
    }
}

namespace InovarMais.Core
{
    public static class SQL
    {
        /// <summary>
        /// A cadeia de ligacao de cada base de dados: a da variavel de ambiente ALVABEX_CONNECTION
        /// (as tres bases de dados sao uma so), por omissao o servidor local de substituicao.
        /// </summary>
        public static string GetConnectionString(BdItem bd)
        {
            return Environment.GetEnvironmentVariable("ALVABEX_CONNECTION")
                ?? "Host=localhost;Port=55432;Username=postgres;Database=alvabex";
        }

        public static DataTable Q(BdItem bd, string sql)
        {
            using (var ligacao = new NpgsqlConnection(GetConnectionString(bd)))
            using (var comando = new NpgsqlCommand(sql, ligacao))
            {
                var tabela = new DataTable();
                new NpgsqlDataAdapter(comando).Fill(tabela);
                return tabela;
            }
        }
    }
}
