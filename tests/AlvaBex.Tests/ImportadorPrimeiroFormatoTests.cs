/*
 * Checks the first-format importer, which pairs portal XML enrolments with positional CSV lines by
 * id, must be synchronised before ProcessarDados, and reports dropped and matched enrolments in
 * Log.
 */
using System.Linq;
using AlvaBex.CentralMatriculas;
using Xunit;

namespace AlvaBex.Tests
{
    public class ImportadorPrimeiroFormatoTests
    {
        [Fact]
        public void ImportaXMLComCSVPorPosicao()
        {
            Bd.Limpar();
            Bd.Executar("insert into IdentAluno values (10, 555, 123456789, 'X1')",
                        "insert into Escolas_MISI values (1105158, 160001, '030101')");
            var xml = Portal.ListaPrimeiroFormato(
                Portal.MatriculaPrimeiroFormato(1, 123456789, "Rui", Portal.EscolaPrimeiroFormato(1, 1105158, true)),
                Portal.MatriculaPrimeiroFormato(2, 987654321, "Eva", Portal.EscolaPrimeiroFormato(1, 1105158, true)),
                Portal.MatriculaPrimeiroFormato(3, 111111111, "Sem", Portal.EscolaPrimeiroFormato(1, 1105158, true)),
                Portal.MatriculaPrimeiroFormato(4, 444, "AnoX", Portal.EscolaPrimeiroFormato(1, 1105158, true)));
            // Enrolment 3 has no CSV line, yet the files still count as synchronised; it and id 4,
            // whose "13.º ano" is not a recognised year, end up in the undetectable-year log.
            var csv = Portal.CsvPosicional(Portal.LinhaPosicional(1, "PRESC", renovacao: "Sousa"),
                                           Portal.LinhaPosicional(2, "4.º ano", paisMenores: "S"), Portal.LinhaPosicional(4, "13.º ano"));

            var importador = new ImportadorMatriculasEletronicas(2021, Bd.Ficheiro(xml), Bd.Ficheiro(csv));
            Assert.True(importador.FicheirosSincronizados());
            // Each CSV year appears once, in the order of the lines.
            Assert.Equal("PRESC,4.º ano,13.º ano", importador.AnosQueVaiImportar());
            importador.ProcessarDados();

            var geradas = importador.MatriculasGeradas();
            Assert.Equal(2, geradas.Count);
            var rui = geradas.Single(c => c.idMatriculaDoPortal == 1);
            // Rui is matched by NIF to student 10, process 555; his address joins street, door
            // number and floor side into one string.
            Assert.Equal((10, 555, "Rui Sousa", "1000-001", "Av. C Nº 7, 2D", "Luis Sousa"), (rui.PKAluno, rui.Processo, rui.NomeAluno, rui.CodigoPostalAluno, rui.MoradaAluno, rui.NomeEncEduc));
            var linha = rui.Linhas.Single();
            // PRESC with a renovation value gives year 2, the renewal description and pre-school
            // course 480, at school 1105158 of agrupamento 160001.
            Assert.Equal((2, "Ensino Pré-Escolar, renovação", 480, 1105158, 160001), (linha.Ano, linha.AnoDescricao, linha.CodigoCurso, linha.CodigoEscola, linha.Agrupamento));
            var eva = geradas.Single(c => c.idMatriculaDoPortal == 2);
            // "4.º ano" becomes year 8 with course 521, and the CSV "S" sets
            // PaisMenoresEEstudantes; Eva stays unmatched with PKAluno 0.
            Assert.Equal((0, true, 8, 521), (eva.PKAluno, eva.PaisMenoresEEstudantes, eva.Linhas.Single().Ano, eva.Linhas.Single().CodigoCurso));
            // The dropped section comes first, listing both unyeared enrolments, then the updated
            // section lists only the NIF-matched one.
            Assert.Equal(new[] { "", "Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula.", "NIF: 111111111 // Aluno: Sem Sousa ", "NIF: 444 // Aluno: AnoX Sousa ",
                                 "", "Candidaturas que foram atualizadas.", "NIF: 123456789 // Aluno: Rui Sousa " }, importador.Log);
        }
    }
}
