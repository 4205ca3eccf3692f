/*
 * Test helpers that empty the PostgreSQL tables the importers and candidaturas read, run seed SQL
 * over a fresh Npgsql connection, and wrap text as a UTF-8 stream for the importers.
 */
using System.IO;
using System.Text;
using InovarMais.Core;
using InovarMais.Core.Shared;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlvaBex.Tests
{
    /// <summary>Limpa as tabelas e os documentos do servidor de substituicao e semeia as linhas de cada teste.</summary>
    public static class Bd
    {
        public static void Limpar()
        {
            Executar("truncate IdentAluno, EscolasAgrupamento, Agrupamentos_MISI, Escolas_MISI, EscolasPrivado_MISI, Cursos_MISI, Turma, Matricula, AvaliacaoMatriculaTurma");
            // Called after the truncate so that data held by DB starts empty as well.
            DB.ResetData();
        }

        public static void Executar(params string[] comandos)
        {
            using var ligacao = new NpgsqlConnection(SQL.GetConnectionString(BdItem.InovarMais));
            ligacao.Open();
            foreach (var sql in comandos)
                new NpgsqlCommand(sql, ligacao).ExecuteNonQuery();
        }

        public static Stream Ficheiro(string texto) => new MemoryStream(Encoding.UTF8.GetBytes(texto));
    }
}
