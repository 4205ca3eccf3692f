/*
 * Checks the 2019-format importer. An XML file and a CSV read by column name are matched on id, a
 * student already in the database is linked and logged as updated, and entries with no match or no
 * detectable year are left out. A second test covers the guardian's kinship taken from the CSV
 * word or from the XML.
 */
using System.Linq;
using AlvaBex.CentralMatriculas;
using Xunit;

namespace AlvaBex.Tests
{
    public class Importador2019Tests
    {
        [Fact]
        public void ImportaXMLComCSVPorNomeDeColuna()
        {
            Bd.Limpar();
            // The IdentAluno row lets NIF 123456789 resolve to student 10 with process 555, and
            // the Escolas_MISI row puts school 1105158 in agrupamento 160001.
            Bd.Executar("insert into IdentAluno values (10, 555, 123456789, 'X1')",
                        "insert into Escolas_MISI values (1105158, 160001, '030101')");
            var xml = Portal.Lista(
                Portal.Matricula2019(1, "123456789", "Rui", 1, Portal.Escola2019(1, 1105158, true)),
                Portal.Matricula2019(2, "987654321", "Eva", 1, Portal.Escola2019(1, 1105158, true)),
                Portal.Matricula2019(3, "333", "Ze", 1, Portal.Escola2019(1, 1105158, true)));
            // Id 99 has no XML entry, and "13.º ano" gives no year, so Ze is left out.
            var csv = Portal.CsvComNomes("1;6.º ano;EB Porto;S;Pai;Ensino Regular;;2030-01-01",
                                         "2;1.º ano;;N;Pai;Ensino Regular;;2030-01-01",
                                         "3;13.º ano;;N;Pai;Ensino Regular;;2030-01-01",
                                         "99;1.º ano;;N;Pai;Ensino Regular;;2030-01-01");

            var importador = new ImportadorMatriculasEletronicas2019(2021, Bd.Ficheiro(xml), Bd.Ficheiro(csv), 90);
            Assert.True(importador.FicheirosSincronizados());
            importador.ProcessarDados();

            var rui = importador.MatriculasGeradas().Single(c => c.idMatriculaDoPortal == 1);
            Assert.Equal((10, 555, "Rui Costa", "4000-100", "Rita Costa", 1), (rui.PKAluno, rui.Processo, rui.NomeAluno, rui.CodigoPostalAluno, rui.NomeEncEduc, rui.TipoDocIDEncEduc));
            var linha = rui.Linhas.Single();
            // "6.º ano" becomes year 10 with course 276, and the religion option comes from the
            // XML.
            Assert.Equal((10, "6.º Ano, Ensino Básico", 276, 1105158, 160001, "Educação Moral e Religiosa"),
                         (linha.Ano, linha.AnoDescricao, linha.CodigoCurso, linha.CodigoEscola, linha.Agrupamento, linha.Opcoes));
            var eva = importador.MatriculasGeradas().Single(c => c.idMatriculaDoPortal == 2);
            // Eva's NIF is not seeded, so PKAluno stays 0, but her year is still set.
            Assert.Equal((0, 5), (eva.PKAluno, eva.Linhas.Single().Ano));
            Assert.Equal(2, importador.MatriculasGeradas().Count);
            // Not-imported entries are logged first, then updated ones; Eva is in neither group.
            Assert.Equal(new[] { "", "Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula.", "NIF: 333 // Aluno: Ze Costa ",
                                 "", "Candidaturas que foram atualizadas.", "NIF: 123456789 // Aluno: Rui Costa " }, importador.Log);
        }

        [Fact]
        public void ParentescoDaPalavraDoCSVOuDoXML()
        {
            Bd.Limpar();
            var xml = Portal.Lista(Enumerable.Range(1, 3).Select(i => Portal.Matricula2019(i, i.ToString(), "A", 7, Portal.Escola2019(1, 9, true))).ToArray());
            var csv = Portal.CsvComNomes("1;1.º ano;;N;Pai;;;", "2;1.º ano;;N;Madrasta;;;", "3;1.º ano;;N;Vizinho;;;");

            var importador = new ImportadorMatriculasEletronicas2019(2021, Bd.Ficheiro(xml), Bd.Ficheiro(csv), 90);
            importador.FicheirosSincronizados();
            importador.ProcessarDados();

            // Expects 1 and 2 from the CSV words Pai and Madrasta, and 7, the number every XML
            // matrícula here is built with, for Vizinho.
            Assert.Equal(new[] { 1, 2, 7 }, importador.MatriculasGeradas().Select(c => c.ParentescoEncEdu));
        }
    }
}
