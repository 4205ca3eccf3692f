/*
 * Covers ImportadorPortalEscolasV2, which joins a portal XML of enrolments with a positional CSV
 * keyed by the same ids, for one school year, municipality and sending agrupamento. Semear seeds a
 * fixed database. Importar builds the importer, requires FicheirosSincronizados, then runs
 * ProcessarDados with a map of stored hashes. The tests check which enrolments belong to the
 * agrupamento, how students are matched, how previous school, provenance, guardian and allowance
 * fields are filled, how preference lines get agrupamento, municipality, course and subjects, and
 * how an unchanged hash skips re-import.
 */
using System.Collections.Generic;
using System.Linq;
using AlvaBex.CentralCandidaturas;
using AlvaBex.CentralMatriculas;
using Xunit;

namespace AlvaBex.Tests
{
    public class ImportadorPortalEscolasV2Tests
    {
        /// <summary>
        /// Municipality 1303 is the Agrupamentos_MISI municipality of 160001 and the leading digits
        /// of its schools' code column; Envio is the agrupamento whose candidaturas are kept.
        /// </summary>
        const int Municipio = 1303, Envio = 160001, AnoLetivo = 2021;

        /// <summary>
        /// O agrupamento 160001 (escolas 1105158 e 1105160, concelho 1303), uma escola publica de outro agrupamento (1200001),
        /// uma privada (1300123), e o aluno 10 (processo 555) matriculado em 2021 na escola 1105158, retido.
        /// </summary>
        private static void Semear()
        {
            Bd.Limpar();
            Bd.Executar("insert into EscolasAgrupamento values (1, '1105158', true), (2, '1105160', true)",
                        "insert into Escolas_MISI values (1105158, 160001, '13030101'), (1105160, 160001, '13030102'), (1200001, 170001, '13120101')",
                        "insert into Agrupamentos_MISI values (160001, '1303')",
                        "insert into EscolasPrivado_MISI values ('1300123')",
                        "insert into Cursos_MISI values (480, 'Ensino Pré-Escolar'), (521, '1.º Ciclo do Ensino Básico'), (278, 'Ensino Secundário, Ciências e Tecnologias'), (5001, 'Ensino Secundário, Técnico de Informática')",
                        "insert into IdentAluno values (10, 555, 123456789, '12345678')",
                        "insert into Turma values (1, 1, 2021)",
                        "insert into Matricula values (1, 1, 10, 1, 9, 0, 'A', 'Não Transitou')",
                        "insert into AvaliacaoMatriculaTurma values (1, 1, 1, 2)");
        }

        /// <summary>
        /// Defaults to curricular year 5 and an empty hash map, so every enrolment counts as new;
        /// processing only runs after synchronisation has been asserted.
        /// </summary>
        private static ImportadorPortalEscolasV2 Importar(string xml, string csv, int anoCurricular = 5, Dictionary<int, string> hashes = null)
        {
            var importador = new ImportadorPortalEscolasV2(AnoLetivo, Municipio, Envio, Bd.Ficheiro(xml), Bd.Ficheiro(csv), anoCurricular);
            Assert.True(importador.FicheirosSincronizados());
            importador.ProcessarDados(hashes ?? new Dictionary<int, string>());
            return importador;
        }

        /// <summary>
        /// Three preferences: order 1 in agrupamento 160001, order 2 at a public school of another
        /// agrupamento, order 3 at a private school. Every candidatura built from it therefore has
        /// three lines.
        /// </summary>
        private static readonly string Preferencias = Portal.EscolaPrimeiroFormato(1, 1105158) + Portal.EscolaPrimeiroFormato(2, 1200001) + Portal.EscolaPrimeiroFormato(3, 1300123);

        [Fact]
        public void ImportaAsCandidaturasDoAgrupamento()
        {
            Semear();
            var xml = Portal.ListaPrimeiroFormato(
                Portal.MatriculaPrimeiroFormato(1, 123456789, "Rui", Preferencias),
                Portal.MatriculaPrimeiroFormato(2, 987654321, "Eva", Preferencias),
                Portal.MatriculaPrimeiroFormato(3, 111111111, "Fora", Portal.EscolaPrimeiroFormato(1, 1200001)),
                Portal.MatriculaPrimeiroFormato(4, 222222222, "Outro", Preferencias),
                Portal.MatriculaPrimeiroFormato(5, 444444444, "PeloCC", Preferencias, doc: "<NumDoc>12345678 9ZZ0</NumDoc>"),
                Portal.MatriculaPrimeiroFormato(6, 0, "SemNIF", Preferencias),
                Portal.MatriculaPrimeiroFormato(7, 987654321, "SemDoc", Preferencias, doc: ""));
            // Only id 4 is in 2.º ano; AnosQueVaiImportar lists each distinct CSV year once,
            // comma-joined.
            var csv = Portal.CsvPosicional(Portal.LinhaPosicional(1, "1.º ano"), Portal.LinhaPosicional(2, "1.º ano"),
                                           Portal.LinhaPosicional(3, "1.º ano"), Portal.LinhaPosicional(4, "2.º ano"),
                                           Portal.LinhaPosicional(5, "1.º ano"), Portal.LinhaPosicional(6, "1.º ano"), Portal.LinhaPosicional(7, "1.º ano"));

            var importador = Importar(xml, csv);

            // GetListaIdMatricula returns every portal id, including those filtered out later.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, importador.GetListaIdMatricula());
            Assert.Equal("1.º ano,2.º ano", importador.AnosQueVaiImportar());
            var geradas = importador.CandidaturasGeradas();
            // Fora is dropped because its only preference is outside agrupamento 160001. Outro
            // differs from Eva only in its CSV year, 2.º ano, which is not the importer's
            // curricular year 5, so it is dropped too.
            Assert.Equal(new[] { "1", "2", "5", "6", "7" }, geradas.Select(c => c.IdMatriculaDoPortal));
            // Rui matches student 10 by NIF; Eva's unknown NIF leaves both key and process at 0.
            Assert.Equal((10, 555), (geradas[0].PkAluno, geradas[0].Processo));
            Assert.Equal((0, 0), (geradas[1].PkAluno, geradas[1].Processo));
            // PeloCC's unknown NIF is matched through its NumDoc, whose leading 12345678 equals
            // the stored document. SemNIF, with NIF 0, and SemDoc, with an empty document, stay
            // unmatched.
            Assert.Equal(new[] { 10, 0, 0 }, geradas.Skip(2).Select(c => c.PkAluno));
            // Every candidatura takes the importer's curricular year 5 and gets one line per
            // preference.
            Assert.All(geradas, c => Assert.Equal((5, 3), (c.AnoCurricular, c.LinhasCandidatura.Count)));
            // The first line carries preference order 1, the school, year 5 with its description,
            // and basic-education course 521.
            Assert.Equal((1, 1105158, 5, "1.º Ano, Ensino Básico", 521), (geradas[0].LinhasCandidatura[0].OrdemPreferencia, geradas[0].LinhasCandidatura[0].CodigoEscola,
                         geradas[0].LinhasCandidatura[0].AnoCurricular, geradas[0].LinhasCandidatura[0].AnoDescricao, geradas[0].LinhasCandidatura[0].CodigoCurso));
        }

        [Fact]
        public void AnoAnteriorEscalaoProvenienciaEEncarregado()
        {
            Semear();
            // Eva and Ana both use parentesco 3, but only Eva's guardian gets a work door number
            // instead of residence details.
            var naoResidente = "<NumPortaTrabalho>9</NumPortaTrabalho>";
            var xml = Portal.ListaPrimeiroFormato(
                Portal.MatriculaPrimeiroFormato(1, 123456789, "Rui", Preferencias,
                    extra: "<Pai><NomeProprio>José</NomeProprio><Apelido>Sousa</Apelido><Morada>Av. C</Morada><TipoDoc>8</TipoDoc></Pai>"),
                Portal.MatriculaPrimeiroFormato(2, 987654321, "Eva", Portal.EscolaPrimeiroFormato(-1, 1300123) + Preferencias, parentesco: 3, ee: naoResidente, abono: ""),
                Portal.MatriculaPrimeiroFormato(3, 333333333, "Ana", Portal.EscolaPrimeiroFormato(-1, 1105160) + Preferencias, parentesco: 3,
                    ee: "<NumPortaResidencia>7</NumPortaResidencia><AndarLadoResidencia>2D</AndarLadoResidencia>"));
            var csv = Portal.CsvPosicional(Portal.LinhaPosicional(1, "1.º ano"), Portal.LinhaPosicional(2, "1.º ano", paisMenores: "S", abono: "Escalão 2"),
                                           Portal.LinhaPosicional(3, "1.º ano"));

            var geradas = Importar(xml, csv).CandidaturasGeradas();

            var rui = geradas[0];
            // Semear's 2021 retained Matricula makes Rui Repetente, with that enrolment's
            // agrupamento and school as the previous year. He has no abono override and gets 3;
            // PaiNome comes from the Pai element.
            Assert.Equal((true, 160001, 1105158, 3, "José"), (rui.Repetente, rui.CodigoAgrupamentoAnoAnterior, rui.CodigoEscolaAnoAnterior, rui.EscalaoAbonoFamilia, rui.PaiNome));
            Assert.Equal("Escola pública do concelho", rui.Proveniencia);
            var eva = geradas[1];
            // Eva's -1 preference at private school 1300123 becomes both her previous agrupamento
            // and school. Her empty XML abono yields 2 from the CSV "Escalão 2", and the CSV "S"
            // sets PaisEstudantesMenores.
            Assert.Equal((false, 1300123, 1300123, 2, true), (eva.Repetente, eva.CodigoAgrupamentoAnoAnterior, eva.CodigoEscolaAnoAnterior, eva.EscalaoAbonoFamilia, eva.PaisEstudantesMenores));
            Assert.Equal("Escola privada fora do concelho", eva.Proveniencia);
            Assert.True(eva.EncarregadoDelegadoNaoResidente);
            // The residence address comes from Pai's Morada, while the work address joins a street
            // with the door number 9 from naoResidente.
            Assert.Equal(("Av. C", "Rua D Nº 9"), (eva.MoaradaResidenciaEncEduc, eva.MoaradaTrabalhoEncEduc));
            var ana = geradas[2];
            Assert.False(ana.EncarregadoDelegadoNaoResidente);
            // Ana's -1 preference is the public school 1105160, so its Escolas_MISI agrupamento
            // 160001 becomes her previous agrupamento, in the concelho.
            Assert.Equal((160001, 1105160, "Escola pública do concelho"), (ana.CodigoAgrupamentoAnoAnterior, ana.CodigoEscolaAnoAnterior, ana.Proveniencia));
        }

        [Fact]
        public void PreferenciasComAgrupamentoEMunicipio()
        {
            Semear();
            var matricula = Portal.MatriculaPrimeiroFormato(1, 123456789, "Rui", Preferencias);
            var csv = Portal.CsvPosicional(Portal.LinhaPosicional(1, "1.º ano"));

            var linhas = Importar(Portal.ListaPrimeiroFormato(matricula), csv).CandidaturasGeradas().Single().LinhasCandidatura;

            // Public schools take agrupamento and municipality from Escolas_MISI, the municipality
            // matching the leading digits of the code column (1303, 1312). The private school
            // repeats its own code as agrupamento and gets municipality 0.
            Assert.Equal(new[] { (1105158, 160001, 1303), (1200001, 170001, 1312), (1300123, 1300123, 0) },
                         linhas.Select(l => (l.CodigoEscola, l.CodigoAgrupamento, l.CodigoMunicipio)));
            Assert.Equal(new[] { "Inglês", "Educação Moral e Religiosa" }, linhas[0].DisciplinasDesejadas);
            // The same enrolment twice in the XML still yields one candidatura, with the same
            // preference orders and subject counts, so repetition neither adds lines nor
            // duplicates subjects.
            var repetida = Importar(Portal.ListaPrimeiroFormato(matricula, matricula), csv).CandidaturasGeradas().Single().LinhasCandidatura;
            Assert.Equal(linhas.Select(l => (l.OrdemPreferencia, l.DisciplinasDesejadas.Count)), repetida.Select(l => (l.OrdemPreferencia, l.DisciplinasDesejadas.Count)));
        }

        [Fact]
        public void MatriculaComOHashGuardadoNaoEImportadaDeNovo()
        {
            Semear();
            var xml = Portal.ListaPrimeiroFormato(Portal.MatriculaPrimeiroFormato(1, 123456789, "Rui", Preferencias),
                                                  Portal.MatriculaPrimeiroFormato(2, 987654321, "Eva", Preferencias));
            var csv = Portal.CsvPosicional(Portal.LinhaPosicional(1, "1.º ano"), Portal.LinhaPosicional(2, "1.º ano"));
            // The first import's CandidaturaHash per portal id becomes the stored state;
            // overwriting id 2's hash makes it differ from the recomputed one.
            var hashes = Importar(xml, csv).CandidaturasGeradas().ToDictionary(c => int.Parse(c.IdMatriculaDoPortal), c => c.CandidaturaHash);
            hashes[2] = "alterado";

            // An id whose stored hash equals the recomputed one is skipped, so only the changed id
            // 2 is imported again.
            Assert.Equal(new[] { "2" }, Importar(xml, csv, hashes: hashes).CandidaturasGeradas().Select(c => c.IdMatriculaDoPortal));
        }

        [Fact]
        public void SecundarioComOsCursosDoCSV()
        {
            Semear();
            var xml = Portal.ListaPrimeiroFormato(Portal.MatriculaPrimeiroFormato(1, 987654321, "Eva", Preferencias));
            // The extra CSV columns carry secondary course names and subject text for the
            // preferences; column 64 is left blank.
            var csv = Portal.CsvPosicional(Portal.LinhaPosicional(1, "10.º ano", outras: new[] {
                (52, "Cursos Científico-Humanísticos"), (53, "Ciências e Tecnologias"), (55, "Língua Estrangeira I, II ou III, Biologia e Geologia, Física e Química A"), (56, "Inglês"),
                (61, "Cursos Profissionais"), (62, "Técnico de Informática"), (64, ""), (65, "Francês") }));

            // Curricular year 14 takes the secondary path that reads these columns.
            var linhas = Importar(xml, csv, anoCurricular: 14).CandidaturasGeradas().Single().LinhasCandidatura;

            // Course names are resolved against Cursos_MISI: "Ciências e Tecnologias" gives 278,
            // not professional, and "Técnico de Informática" gives 5001, professional. The third
            // preference gets 0.
            Assert.Equal(new[] { (278, false), (5001, true), (0, false) }, linhas.Select(l => (l.CodigoCurso, l.CursoProfissional)));
            // Subjects keep Inglês and split the comma-separated text, leaving out the "Língua
            // Estrangeira I, II ou III" entry.
            Assert.Equal(new[] { "Inglês", "Biologia e Geologia", "Física e Química A" }, linhas[0].DisciplinasDesejadas);
            // NomeCurso is the full Cursos_MISI name, not the shorter CSV text.
            Assert.Equal("Ensino Secundário, Técnico de Informática", linhas[1].NomeCurso);
        }

        [Fact]
        public void MatriculaSemLinhaNoCSVNaoEstaSincronizada()
        {
            Semear();
            var xml = Portal.ListaPrimeiroFormato(Portal.MatriculaPrimeiroFormato(1, 1, "Rui", Preferencias), Portal.MatriculaPrimeiroFormato(2, 2, "Eva", Preferencias));

            // Enrolment 2 has no CSV line.
            var importador = new ImportadorPortalEscolasV2(AnoLetivo, Municipio, Envio, Bd.Ficheiro(xml), Bd.Ficheiro(Portal.CsvPosicional(Portal.LinhaPosicional(1, "1.º ano"))), 5);

            // A missing CSV line makes the files unsynchronised; nothing is processed.
            Assert.False(importador.FicheirosSincronizados());
        }

        [Fact]
        public void AgrupamentoEEscolaDaMatriculaDoAluno()
        {
            Semear();
            // Empty CSV and one enrolment: only the agrupamento lookup is exercised.
            var importador = new ImportadorPortalEscolasV2(AnoLetivo, Municipio, Envio, Bd.Ficheiro(Portal.ListaPrimeiroFormato(Portal.MatriculaPrimeiroFormato(1, 1, "Rui", Preferencias))), Bd.Ficheiro(Portal.CsvPosicional()), 5);

            // Student 10's 2021 Matricula, through Turma 1 and EscolasAgrupamento row 1, gives
            // agrupamento 160001 with school 1105158. A year with no enrolment yields the single
            // pair 0 → 0, not an empty dictionary.
            Assert.Equal(new Dictionary<int, int> { [160001] = 1105158 }, importador.RetornaAgrupamentoEscolaMISI(2021, 10));
            Assert.Equal(new Dictionary<int, int> { [0] = 0 }, importador.RetornaAgrupamentoEscolaMISI(2020, 10));
        }
    }
}
