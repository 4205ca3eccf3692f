/*
 * Exercises the 2021 XML-only import of electronic enrolments. Each test clears and seeds the
 * database through Bd and builds portal XML with the Portal helpers. It then constructs the
 * importer with the school year, the file and three fallback curricular-year codes, and calls
 * FicheirosSincronizados before ProcessarDados. The tests pin how a student is matched to
 * IdentAluno by NIF, how the curricular year, course and current school are chosen, what goes into
 * Log, and that generated candidaturas round-trip through MunicipioSISOService with their ids.
 */
using System.Linq;
using AlvaBex.CentralCandidaturas;
using AlvaBex.CentralMatriculas;
using Xunit;

namespace AlvaBex.Tests
{
    public class Importador2021Tests
    {
        [Fact]
        public void ImportaEGuardaAsCandidaturasDoXML()
        {
            Bd.Limpar();
            // Only NIF 123456789 has an IdentAluno row and only school 1105158 has an Escolas_MISI
            // row, so Rui is matched to student 10, process 555, and his line gets agrupamento
            // 160001, while Eva stays unmatched.
            Bd.Executar("insert into IdentAluno values (10, 555, 123456789, 'X1')",
                        "insert into Escolas_MISI values (1105158, 160001, '030101')");
            var xml = Portal.Lista(
                Portal.Matricula2020(1, "123456789", "Rui", Portal.Escola2020(1, "1105158", true)),
                Portal.Matricula2020(2, "987654321", "Eva", Portal.Escola2020(1, "1105158", true)));

            var importador = new ImportadorMatriculasEletronicas2021_XMLOnly(2021, Bd.Ficheiro(xml), 90, 91, 92);
            Assert.True(importador.FicheirosSincronizados());
            importador.ProcessarDados();
            var geradas = importador.MatriculasGeradas();

            // The stored name carries a surname the Portal helper appends, so "Rui" is found as
            // "Rui Silva".
            var rui = geradas.Single(c => c.NomeAluno == "Rui Silva");
            Assert.Equal((10, 555, "4700-012", "Ana Silva", 2), (rui.PKAluno, rui.Processo, rui.CodigoPostalAluno, rui.NomeEncEduc, rui.ParentescoEncEdu));
            var linha = rui.Linhas.Single();
            // With no year code given for the placed school, the line gets curricular year 5,
            // described as 1.º Ano of basic education, with course 521.
            Assert.Equal((5, "1.º Ano, Ensino Básico", 521, 1105158, 160001), (linha.Ano, linha.AnoDescricao, linha.CodigoCurso, linha.CodigoEscola, linha.Agrupamento));
            var eva = geradas.Single(c => c.NomeAluno == "Eva Silva");
            // An unmatched NIF leaves PKAluno and Processo at 0; the candidatura is still
            // generated rather than rejected.
            Assert.Equal((0, 0), (eva.PKAluno, eva.Processo));
            // The log is an empty line, a heading, then one "NIF // Aluno" line per NIF-matched
            // candidatura; Eva, being unmatched, does not appear.
            Assert.Equal(new[] { "", "Candidaturas que foram atualizadas.", "NIF: 123456789 // Aluno: Rui Silva " }, importador.Log);

            // Save gives each generated object a positive Id in place, so the generated and
            // reloaded lists can be compared by Id and order.
            geradas.ForEach(c => MunicipioSISOService.Save(c));
            var guardadas = MunicipioSISOService.GetRegistos(2021);
            Assert.Equal(new[] { "Rui Silva", "Eva Silva" }, guardadas.Select(c => c.NomeAluno));
            Assert.Equal(geradas.Select(c => c.Id), guardadas.Select(c => c.Id));
            Assert.All(guardadas, c => Assert.True(c.Id > 0));
        }
        [Fact]
        public void AnoCurricularDaEscolaColocadaOuDosAnosDoChamador()
        {
            Bd.Limpar();
            // Each enrolment gives its placed school in school 9 a different year code, and for
            // three of them a course description, so each line drives one branch of the year
            // selection.
            var xml = Portal.Lista(
                Portal.Matricula2020(1, "1", "Pro", Portal.Escola2020(1, "9", true, "10", "Cursos Profissionais")),
                Portal.Matricula2020(2, "2", "Cef", Portal.Escola2020(1, "9", true, "T2")),
                Portal.Matricula2020(3, "3", "Pief", Portal.Escola2020(1, "9", true, "7", "Programa Integrado de Educação e Formação")),
                Portal.Matricula2020(4, "4", "Nova", Portal.Escola2020(1, "9", true, "PRESC")),
                Portal.Matricula2020(5, "5", "Renova", Portal.Escola2020(1, "9", true, "PRESC"), "<AnoAnterior><NivelEnsino>Pré-Escolar</NivelEnsino></AnoAnterior>"),
                Portal.Matricula2020(6, "6", "Sec", Portal.Escola2020(1, "9", true, "10")),
                Portal.Matricula2020(7, "7", "SemAno", Portal.Escola2020(1, "9", true, "13")));

            var importador = new ImportadorMatriculasEletronicas2021_XMLOnly(2021, Bd.Ficheiro(xml), 90, 91, 92);
            importador.FicheirosSincronizados();
            importador.ProcessarDados();

            var linhas = importador.MatriculasGeradas().Select(c => c.Linhas.Single()).ToList();
            // Professional courses, the T2 code and the PIEF description take the constructor
            // fallbacks 90, 91 and 92. PRESC becomes 1 for a new entrant and 2 when an AnoAnterior
            // at Pré-Escolar level marks a renewal. Year 10 becomes 14, and year 13 yields no
            // line.
            Assert.Equal(new[] { 90, 91, 92, 1, 2, 14 }, linhas.Select(l => l.Ano));
            // Only the two pre-school lines get course 480; every other line keeps 0.
            Assert.Equal(new[] { 0, 0, 0, 480, 480, 0 }, linhas.Select(l => l.CodigoCurso));
            Assert.Equal("10.º Ano, Ensino Secundário", linhas[5].AnoDescricao);
            // Code 13 is dropped from MatriculasGeradas and listed under the undetectable-year
            // heading; no "atualizadas" section appears because IdentAluno is empty.
            Assert.Equal(new[] { "", "Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula.", "NIF: 7 // Aluno: SemAno Silva " }, importador.Log);
        }

        [Fact]
        public void EscolaAtualDaPreferenciaMenosUmOuDaMatriculaDoAnoAnterior()
        {
            Bd.Limpar();
            // Four students are known. Schools 300 and 400 are public with agrupamentos 3000 and
            // 4000, and 700 is private. Only student 3 has a 2020 Matricula, in a Turma of
            // EscolasAgrupamento row 40, which maps to school 400.
            Bd.Executar("insert into IdentAluno values (1, 101, 111, 'A'), (2, 102, 222, 'B'), (3, 103, 333, 'C'), (4, 104, 444, 'D')",
                        "insert into Escolas_MISI values (300, 3000, '0301'), (400, 4000, '0301')",
                        "insert into EscolasPrivado_MISI values ('700')",
                        "insert into EscolasAgrupamento values (40, '400', true)",
                        "insert into Turma values (1, 40, 2020)",
                        "insert into Matricula (Pk_Matricula, Fk_Turma, Fk_Aluno, Fk_SituacaoDaMatricula) values (1, 1, 3, 1)");
            // The same placement at school 300 is appended to every list, so the current school
            // must come from somewhere else.
            var colocada = Portal.Escola2020(1, "300", true);
            var xml = Portal.Lista(
                Portal.Matricula2020(1, "111", "Publica", Portal.Escola2020(-1, "300", false) + colocada),
                Portal.Matricula2020(2, "222", "Privada", Portal.Escola2020(-1, "700", false) + colocada),
                Portal.Matricula2020(3, "333", "AnoAnterior", colocada),
                Portal.Matricula2020(4, "444", "SemMatricula", colocada));

            var importador = new ImportadorMatriculasEletronicas2021_XMLOnly(2021, Bd.Ficheiro(xml), 90, 91, 92);
            importador.FicheirosSincronizados();
            importador.ProcessarDados();

            // A preference with order -1 gives the current school: a public one takes its
            // Escolas_MISI agrupamento, and a private one repeats its own code as agrupamento.
            // Without it, the 2020 Matricula yields (4000, 400); with neither, both stay 0.
            Assert.Equal(new[] { (3000, 300), (700, 700), (4000, 400), (0, 0) },
                         importador.MatriculasGeradas().Select(c => (c.CodAgrupamentoAtual, c.CodEscolaAtual)));
            // Student 333, whose school came from the previous year's Matricula, is still matched
            // and logged.
            Assert.Contains("NIF: 333 // Aluno: AnoAnterior Silva ", importador.Log);
        }
    }
}
