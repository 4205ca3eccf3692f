/*
 * Checks the 2020-format importers, both the one taking an XML and a CSV and the XML-only one. The
 * tests cover matching by id, linking known students, working out the curricular year from the CSV
 * text or the XML, reporting a CSV with missing columns, leaving out and logging undetectable
 * years, and building postal codes from Cp4 and Cp3.
 */
using System.Linq;
using AlvaBex.CentralMatriculas;
using Xunit;

namespace AlvaBex.Tests
{
    public class Importador2020Tests
    {
        /// <summary>
        /// Seeds student 10 with process 555 under NIF 123456789, and school 1105158 in agrupamento
        /// 160001, the values the assertions expect back.
        /// </summary>
        private static void SemearAlunoEEscola()
        {
            Bd.Limpar();
            Bd.Executar("insert into IdentAluno values (10, 555, 123456789, 'X1')",
                        "insert into Escolas_MISI values (1105158, 160001, '030101')");
        }

        [Fact]
        public void ImportaXMLComCSVPorNomeDeColuna()
        {
            SemearAlunoEEscola();
            var xml = Portal.Lista(
                Portal.Matricula2020(1, "123456789", "Rui", Portal.Escola2020(1, "1105158", true)),
                Portal.Matricula2020(2, "987654321", "Eva", Portal.Escola2020(1, "1105158", true)));
            // Id "Nº 0001-A" is still expected to match XML matrícula 1, and S in the fourth
            // column to set PaisMenoresEEstudantes.
            var csv = Portal.CsvComNomes("Nº 0001-A;3.º ano;EB Braga;S;Pai;Ensino Regular;;2030-01-01",
                                         "2;3.º ano;;N;Mãe;Ensino Regular;;2030-01-01");

            var importador = new ImportadorMatriculasEletronicas2020(2021, Bd.Ficheiro(xml), Bd.Ficheiro(csv), 90);
            Assert.True(importador.FicheirosSincronizados());
            importador.ProcessarDados();

            var rui = importador.MatriculasGeradas().Single(c => c.idMatriculaDoPortal == 1);
            Assert.Equal((10, 555, "Rui Silva", "4700-012", "Ana Silva", 2), (rui.PKAluno, rui.Processo, rui.NomeAluno, rui.CodigoPostalAluno, rui.NomeEncEduc, rui.ParentescoEncEdu));
            Assert.True(rui.PaisMenoresEEstudantes);
            var linha = rui.Linhas.Single();
            // "3.º ano" gives year 7 with course 521, and the placed school resolves to
            // agrupamento 160001 through the seeded row.
            Assert.Equal((7, "3.º Ano, Ensino Básico", 521, 1105158, 160001), (linha.Ano, linha.AnoDescricao, linha.CodigoCurso, linha.CodigoEscola, linha.Agrupamento));
            var eva = importador.MatriculasGeradas().Single(c => c.idMatriculaDoPortal == 2);
            Assert.Equal((0, 7), (eva.PKAluno, eva.Linhas.Single().Ano));
            // Only students found in the database are listed as updated.
            Assert.Equal(new[] { "", "Candidaturas que foram atualizadas.", "NIF: 123456789 // Aluno: Rui Silva " }, importador.Log);
        }

        [Fact]
        public void AnoCurricularDaDescricaoDoCSV()
        {
            Bd.Limpar();
            var ids = Enumerable.Range(1, 7).ToArray();
            var xml = Portal.Lista(ids.Select(i => Portal.Matricula2020(i, i.ToString(), "A" + i, Portal.Escola2020(1, "9", true))).ToArray());
            // Covers PRESC with and without a school, a bare digit, an upper secondary year, a
            // professional course with its name, an unknown code and an undetectable year.
            var csv = Portal.CsvComNomes("1;PRESC;;N;;Ensino Regular;;", "2;PRESC;JI Braga;N;;Ensino Regular;;", "3;5;;N;;Ensino Regular;;",
                                         "4;12.º ano;;N;;Ensino Regular;;", "5;10.º ano;;N;;Cursos Profissionais;Informática;", "6;T1;;N;;Ensino Regular;;",
                                         "7;13.º ano;;N;;Ensino Regular;;");

            var importador = new ImportadorMatriculasEletronicas2020(2021, Bd.Ficheiro(xml), Bd.Ficheiro(csv), 90);
            importador.FicheirosSincronizados();
            importador.ProcessarDados();

            var geradas = importador.MatriculasGeradas();
            // Expected years are: PRESC 1 without and 2 with the school column filled, "5" gives
            // 9, "12.º ano" gives 16, the professional 10.º ano gives 90 (the constructor's last
            // argument), and T1 gives 0. The "13.º ano" row is dropped.
            Assert.Equal(new[] { 1, 2, 9, 16, 90, 0 }, geradas.Select(c => c.Linhas.Single().Ano));
            // The course name comes from the CSV column after the offer.
            Assert.Equal("Informática", geradas[4].NomeCurso);
            Assert.Equal("NIF: 7 // Aluno: A7 Silva ", importador.Log.Last());
        }

        [Fact]
        public void CSVSemUmaDasColunasNaoTemNadaAImportar()
        {
            Bd.Limpar();
            var xml = Portal.Lista(Portal.Matricula2020(1, "1", "Rui", Portal.Escola2020(1, "9", true)));
            // The header has only two columns.
            var csv = "NºMatricula;Aluno.Ano escolaridade\n1;1.º ano";

            Assert.False(new ImportadorMatriculasEletronicas2020(2021, Bd.Ficheiro(xml), Bd.Ficheiro(csv), 90).FicheirosSincronizados());
        }

        [Fact]
        public void ImportaSoOXML()
        {
            SemearAlunoEEscola();
            var xml = Portal.Lista(
                Portal.Matricula2020(1, "123456789", "Rui", Portal.Escola2020(1, "1105158", true, "2")),
                Portal.Matricula2020(2, "987654321", "Eva", Portal.Escola2020(1, "1105158", false)));

            var importador = new ImportadorMatriculasEletronicas2020_XMLOnly(2021, Bd.Ficheiro(xml), 90);
            Assert.True(importador.FicheirosSincronizados());
            importador.ProcessarDados();

            var rui = importador.MatriculasGeradas().Single(c => c.idMatriculaDoPortal == 1);
            Assert.Equal((10, 555, "Rui Silva", "4700-012", "Ana Silva", 2), (rui.PKAluno, rui.Processo, rui.NomeAluno, rui.CodigoPostalAluno, rui.NomeEncEduc, rui.ParentescoEncEdu));
            var linha = rui.Linhas.Single();
            Assert.Equal((6, "2.º Ano, Ensino Básico", 521, 1105158, 160001), (linha.Ano, linha.AnoDescricao, linha.CodigoCurso, linha.CodigoEscola, linha.Agrupamento));
            var eva = importador.MatriculasGeradas().Single(c => c.idMatriculaDoPortal == 2);
            Assert.Equal((0, "Eva Silva"), (eva.PKAluno, eva.NomeAluno));
            // With no placed school the Candidatura is still generated, but it has no lines.
            Assert.Empty(eva.Linhas);
            Assert.Equal(new[] { "", "Candidaturas que foram atualizadas.", "NIF: 123456789 // Aluno: Rui Silva " }, importador.Log);
        }

        [Fact]
        public void SoOXMLSemAnoNaEscolaColocadaOuComAnoPorDetetar()
        {
            Bd.Limpar();
            var xml = Portal.Lista(Portal.Matricula2020(1, "1", "SemAno", Portal.Escola2020(1, "9", true, null)),
                                   Portal.Matricula2020(2, "2", "AnoX", Portal.Escola2020(1, "9", true, "13")));

            var importador = new ImportadorMatriculasEletronicas2020_XMLOnly(2021, Bd.Ficheiro(xml), 90);
            importador.FicheirosSincronizados();
            importador.ProcessarDados();

            // A null year is expected to give 1, while "13" cannot be detected and is logged.
            Assert.Equal((1, 1), importador.MatriculasGeradas().Select(c => (c.idMatriculaDoPortal, c.Linhas.Single().Ano)).Single());
            Assert.Equal(new[] { "", "Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula.", "NIF: 2 // Aluno: AnoX Silva " }, importador.Log);
        }

        [Fact]
        public void CodigoPostalDoCp4EDoCp3()
        {
            Bd.Limpar();
            var escola = Portal.Escola2020(1, "9", true);
            var xml = Portal.Lista(
                Portal.Matricula2020(1, "1", "A", escola, cp: "<Cp4>4700</Cp4><Cp3>5</Cp3>"),
                Portal.Matricula2020(2, "2", "B", escola, cp: "<Cp4>abcd</Cp4><Cp3>abc</Cp3>"),
                Portal.Matricula2020(3, "3", "C", escola, cp: ""));

            var importador = new ImportadorMatriculasEletronicas2020_XMLOnly(2021, Bd.Ficheiro(xml), 90);
            importador.FicheirosSincronizados();
            importador.ProcessarDados();

            // Cp3 "5" is padded to "005"; non-numeric parts and missing elements both become
            // zeros.
            Assert.Equal(new[] { "4700-005", "0000-000", "0000-000" }, importador.MatriculasGeradas().Select(c => c.CodigoPostalAluno));
        }
    }
}
