/*
 * Tests MunicipioSISOService persistence and queries over candidaturas. Each test starts from
 * Bd.Limpar and creates records with the statically imported Guardar helper. The tests cover
 * saving and timestamps, lookups by year, NIF, process, internal code, student key and portal id,
 * reports of duplicates and of missing data, maintenance of imported records, provenance, and the
 * fixed year and course lists. Guardar rows default to school year 2021, so 2020 and 2019 rows
 * never appear in 2021 queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlvaBex.CentralCandidaturas;
using InovarDal.DALMISI;
using Xunit;
using static AlvaBex.Tests.Candidaturas;

namespace AlvaBex.Tests
{
    public class MunicipioSISOServiceTests
    {
        /// <summary>
        /// Projects names so assertions compare both content and order of the results.
        /// </summary>
        private static IEnumerable<string> Nomes(IEnumerable<Candidatura> candidaturas) => candidaturas.Select(c => c.NomeAluno);

        [Fact]
        public void GuardaAtualizaEApagaCandidaturas()
        {
            Bd.Limpar();
            var rui = Guardar("1", "Rui", 5);
            var eva = Guardar("2", "Eva", 5);
            // After Limpar, ids start at 1 and follow save order.
            Assert.Equal((1, 2), (rui.Id, eva.Id));
            // Save stamps both CreatedOn and UpdatedOn, with UpdatedOn not before CreatedOn.
            Assert.True(rui.CreatedOn > DateTime.MinValue && rui.UpdatedOn >= rui.CreatedOn);

            // CreatedOn is read back from storage so the update below can be shown to leave it
            // unchanged.
            var criada = MunicipioSISOService.GetCandidaturaPorID(rui.Id).CreatedOn;
            rui.NomeAluno = "Rui Silva";
            MunicipioSISOService.Save(rui);
            var lida = MunicipioSISOService.GetCandidaturaPorID(rui.Id);
            Assert.Equal(("Rui Silva", criada), (lida.NomeAluno, lida.CreatedOn));
            // Updating keeps CreatedOn and advances UpdatedOn.
            Assert.True(lida.UpdatedOn > criada);

            eva.CreatedOn = DateTime.MinValue;
            // Save returns the saved candidatura and replaces a CreatedOn of MinValue with a real
            // time.
            Assert.NotEqual(DateTime.MinValue, MunicipioSISOService.Save(eva).CreatedOn);

            MunicipioSISOService.Delete(rui);
            // After Delete, the lookup by Id returns null.
            Assert.Null(MunicipioSISOService.GetCandidaturaPorID(rui.Id));
            Assert.Equal(new[] { "Eva" }, Nomes(MunicipioSISOService.GetRegistos(2021)));
            MunicipioSISOService.Delete(eva);
            // Deleting every row does not restart ids: the next record gets 3.
            Assert.Equal(3, Guardar("3", "Ana", 5).Id);
            // DB.ResetData empties the table and restarts ids, so the same record is saved again
            // with Id 1.
            DB.ResetData();
            Assert.Empty(MunicipioSISOService.GetRegistos(2021));
            Assert.Equal(1, Guardar("3", "Ana", 5).Id);
        }

        [Fact]
        public void ProcuraCandidaturasPorAnoAlunoNIFProcessoCodigoEMatricula()
        {
            Bd.Limpar();
            var rui = Guardar("1", "Rui", 5, pk: 10, processo: 100, codigoInterno: "R1");
            Guardar("1", "Rui", 6, pk: 10, processo: 100, codigoInterno: "R1");
            Guardar("2", "Eva", 5);
            Guardar("1", "Rui", 5, anoLetivo: 2020, pk: 10, processo: 100, codigoInterno: "R1");
            rui.idMatriculaDoPortal = 77;
            // Only Rui's first 2021 row, year 5, gets portal id 77; the year-6 row and the 2020
            // row keep theirs.
            MunicipioSISOService.Save(rui);

            // GetRegistos filters by school year and optionally curricular year, keeping save
            // order.
            Assert.Equal(3, MunicipioSISOService.GetRegistos(2021).Count);
            Assert.Equal(new[] { "Rui", "Eva" }, Nomes(MunicipioSISOService.GetRegistos(2021, 5)));
            Assert.Equal(2, MunicipioSISOService.GetTotalCandidaturas(2021, 5));
            // Both of student 10's 2021 rows are returned; the 2020 row is not.
            Assert.Equal(2, MunicipioSISOService.GetRegistosAlunos(2021, 10).Count);
            // Only Eva, saved without a student key, counts as having no PK.
            Assert.Equal(new[] { "Eva" }, Nomes(MunicipioSISOService.GetCandidaturaSemPK(2021)));
            // Plural lookups without a curricular year return every 2021 match; a singular lookup
            // with year 5 returns Rui's year-5 row.
            Assert.Equal(2, MunicipioSISOService.GetCandidaturasPorNif("1", 2021).Count);
            Assert.Single(MunicipioSISOService.GetCandidaturasPorNif("1", 2021, 6));
            Assert.Equal(rui.Id, MunicipioSISOService.GetCandidaturaPorNif("1", 2021, 5).Id);
            Assert.Equal(2, MunicipioSISOService.GetCandidaturaPorProcesso(100, 2021).Count);
            Assert.Equal(rui.Id, MunicipioSISOService.GetCandidaturaPorProcesso(100, 2021, 5).Id);
            Assert.Single(MunicipioSISOService.GetCandidaturasPorProcesso(100, 2021, 6));
            Assert.Equal(2, MunicipioSISOService.GetCandidaturasPorCodigoInterno("R1", 2021).Count);
            Assert.Single(MunicipioSISOService.GetCandidaturasPorCodigoInterno("R1", 2021, 5));
            Assert.Equal(rui.Id, MunicipioSISOService.GetCandidaturaPorPKAluno(10, 2021, 5).Id);
            Assert.Single(MunicipioSISOService.GetCandidaturasPorPKAluno(10, 2021, 6));
            Assert.Equal(rui.Id, MunicipioSISOService.GetCandidaturaPorIdMatriculaDOPortal(77, 2021, 5).Id);
            // A portal-id lookup for a curricular year with no match yields null.
            Assert.Null(MunicipioSISOService.GetCandidaturaPorIdMatriculaDOPortal(77, 2021, 6));
        }

        [Fact]
        public void RelatoriosDeDuplicados()
        {
            Bd.Limpar();
            Guardar("1", "Rui", 5, pk: 10);
            Guardar("1", "Rui", 5, pk: 10);     // mesmo NIF, mesmo nome, mesmo ano
            Guardar("2", "Eva", 5, pk: 20);
            Guardar("2", "Ana", 5);             // mesmo NIF, outro nome
            Guardar("3", "Tio", 5);
            Guardar("3", "Tio", 6);             // mesmo NIF e nome, outro ano curricular
            Guardar("4", "Sol", 5);
            Guardar("0", "SemNIF", 5);
            Guardar("0", "SemNIF", 5);
            Guardar("1", "Rui", 5, anoLetivo: 2020, pk: 20);
            foreach (var ano in new[] { 5, 5, 6, 6, 7 })
                Guardar("5", "Zé", ano, anoLetivo: 2019);   // duplicado em dois anos curriculares

            // Only student key 10 has two 2021 rows; key 20 appears once per year, and rows
            // without a key are never reported.
            Assert.Equal(new[] { 10 }, MunicipioSISOService.GetAlunosComCandidaturasEmDuplicado(2021));
            // NIF duplicates ignore name and curricular year but leave out NIF "0", giving 1, 2
            // and 3 in order.
            Assert.Equal(new[] { "1", "2", "3" }, MunicipioSISOService.GetAlunosComCandidaturasEmDuplicadoNIF(2021));
            // Same-year duplicates need equal NIF, name and curricular year; the NIF "0" pair is
            // not reported.
            Assert.Equal(new[] { "Rui", "Rui" }, Nomes(MunicipioSISOService.GetCandidaturasEmDuplicadoPorAno(2021)));
            Assert.Equal(new[] { "Rui", "Rui" }, Nomes(MunicipioSISOService.GetCandidaturasEmDuplicadoPorAno(2021, 5)));
            Assert.Empty(MunicipioSISOService.GetCandidaturasEmDuplicadoPorAno(2021, 6));
            // In 2019, years 5 and 6 each have two rows and are reported, while year 7's single
            // row is not.
            Assert.Equal(new[] { 5, 5, 6, 6 }, MunicipioSISOService.GetCandidaturasEmDuplicadoPorAno(2019).Select(c => c.CodAno));
            Assert.Equal(new[] { "Tio", "Tio" }, Nomes(MunicipioSISOService.GetCandidaturasEmDuplicadoDiferentesAnos(2021)));
            // The NIF report returns every row of each duplicated NIF in save order, including Ana
            // under Eva's NIF.
            Assert.Equal(new[] { "Rui", "Rui", "Eva", "Ana", "Tio", "Tio" }, Nomes(MunicipioSISOService.GetCandidaturasEmDuplicadoPorNIF(2021)));
        }

        [Fact]
        public void RelatoriosDeQualidadeDosDados()
        {
            Bd.Limpar();
            // School 1105158 is flagged true and 1105160 false in EscolasAgrupamento, and 1200001
            // is absent; the course and school reports below differ by these.
            Bd.Executar("insert into EscolasAgrupamento values (1, '1105158', true), (2, '1105160', false)");
            Guardar("1", "ComArea", 5, cpEE: "4700-012", influencia: "S", escola: 1105158);
            Guardar("2", "SemArea", 5, cpEE: "4700-012", escola: 1105158, curso: 0);
            Guardar("3", "SemAreaSeis", 6, cpEE: "4700-012", pk: 30, escola: 1105160, curso: 0);
            Guardar("", "SemNIF", 5, codigoInterno: "C1", escola: 1200001, curso: 0);
            Guardar("0", "NIFZero", 6);
            Guardar("", "SemNada", 6, pk: 40);

            var semArea = MunicipioSISOService.GetRegistosSemAreaInfluencia(2021);
            // Per-year reports return one list per curricular year. Only rows saved with cpEE and
            // without influencia "S" count as missing an area, so ComArea is left out.
            Assert.Equal(new[] { "SemArea", "SemAreaSeis" }, Nomes(semArea[5].Concat(semArea[6])));
            Assert.Equal(new[] { "SemAreaSeis" }, Nomes(MunicipioSISOService.GetRegistosSemAreaInfluenciaPorAno(2021, 6)));
            var semNIF = MunicipioSISOService.GetRegistosSemNIF(2021);
            // An empty NIF and "0" both count as missing.
            Assert.Equal(new[] { "SemNIF", "NIFZero", "SemNada" }, Nomes(semNIF[5].Concat(semNIF[6])));
            Assert.Equal(new[] { "NIFZero", "SemNada" }, Nomes(MunicipioSISOService.GetRegistosSemNIFPorAno(2021, 6)));
            // Year 5's only NIF-less row has internal code C1, so the combined filter, which also
            // needs an empty code, finds nothing.
            Assert.Empty(MunicipioSISOService.GetRegistosSemNIFECodigoInternoPorAno(2021, 5));
            Assert.Equal(new[] { "NIFZero", "SemNada" }, Nomes(MunicipioSISOService.GetRegistosSemNIFECodigoInternoPorAno(2021, 6)));
            // Only SemArea is reported without a course. The other curso 0 rows are at school
            // 1105160, flagged false, or at 1200001, which has no EscolasAgrupamento row.
            Assert.Equal(new[] { "SemArea" }, Nomes(MunicipioSISOService.GetRegistosSemCurso(2021).SelectMany(g => g)));
            Assert.Equal(new[] { "SemArea" }, Nomes(MunicipioSISOService.GetRegistosSemCursoPorAno(2021, 5)));
            // Only rows with a student key are considered: SemAreaSeis at school 1105160 and
            // SemNada are reported, while keyless SemNIF is not.
            Assert.Equal(new[] { "SemAreaSeis", "SemNada" }, Nomes(MunicipioSISOService.GetCandidaturaSemAgrupamentoEscolaComPKAluno(2021)));
        }

        [Fact]
        public void ManutencaoDasCandidaturasImportadas()
        {
            Bd.Limpar();
            var antiga = Guardar("1", "Antiga", 5);
            antiga.ImportadaDoPortal = true;
            antiga.CodAgrupamentoAtual = 160001;
            // An old CreatedOn makes this imported record count as old for the cleanup below.
            antiga.CreatedOn = new DateTime(2016, 6, 1);
            MunicipioSISOService.Save(antiga);
            var recente = Guardar("2", "Recente", 5);
            recente.ImportadaDoPortal = true;
            recente.CodAgrupamentoAtual = 160001;
            MunicipioSISOService.Save(recente);
            var doutroAno = Guardar("3", "DoutroAno", 5, anoLetivo: 2020);

            // The cleanup returns true and clears CodAgrupamentoAtual only on the old imported
            // record, leaving the recent one at 160001.
            Assert.True(MunicipioSISOService.LimparAgrupamentosDasCandidaturasImportadas());
            Assert.Equal((0, 160001), (MunicipioSISOService.GetCandidaturaPorID(antiga.Id).CodAgrupamentoAtual, MunicipioSISOService.GetCandidaturaPorID(recente.Id).CodAgrupamentoAtual));

            var antes = MunicipioSISOService.GetRegistos(2021).Concat(MunicipioSISOService.GetRegistos(2020)).ToDictionary(c => c.Id, c => c.UpdatedOn);
            // Recovery for 2021 leaves the 2021 record's UpdatedOn as it was but advances the 2020
            // record's.
            MunicipioSISOService.RecuperaCandidaturasNoLimbo(2021);
            Assert.Equal(antes[recente.Id], MunicipioSISOService.GetCandidaturaPorID(recente.Id).UpdatedOn);
            Assert.True(MunicipioSISOService.GetCandidaturaPorID(doutroAno.Id).UpdatedOn > antes[doutroAno.Id]);
        }

        [Fact]
        public void ProvenienciaDasEscolasMISI()
        {
            Bd.Limpar();
            // 1300001 has no agrupamento; 1010001 belongs to agrupamento 180001 and has a code
            // column starting "0106".
            Bd.Executar("insert into Escolas_MISI values (1105158, 160001, '13030101'), (1200001, 170001, '13120101'), (1300001, null, '13030103'), (1010001, 180001, '01060101')",
                        "insert into EscolasPrivado_MISI values ('1303123'), ('1300123')");

            // Agrupamento and private-school codes are classified against municipality 1303; the
            // unknown 999 gives "Sem proveniência".
            Assert.Equal(new[] { "Escola pública do concelho", "Escola pública fora do concelho", "Escola privada do concelho", "Escola privada fora do concelho", "Sem proveniência" },
                         new[] { 160001, 170001, 1303123, 1300123, 999 }.Select(c => MunicipioSISOService.RetornaProveniencia(1303, c)));

            var publicas = new Escolas_MisiCollection().Load().ToList();
            var privadas = new EscolasPrivado_MisiCollection().Load().ToList();
            // V2 works on preloaded collections and also accepts a school code, so 1105158 is
            // classed like its agrupamento; both 999 and 0 give "Sem proveniência".
            Assert.Equal(new[] { "Escola pública do concelho", "Escola pública fora do concelho", "Escola pública do concelho", "Escola privada do concelho", "Escola privada fora do concelho", "Sem proveniência", "Sem proveniência" },
                         new[] { 160001, 170001, 1105158, 1303123, 1300123, 999, 0 }.Select(c => MunicipioSISOService.RetornaProvenienciaV2(publicas, privadas, 1303, c)));
            // Both methods place agrupamento 180001 in municipality 106, matching its "0106" code
            // prefix.
            Assert.Equal(("Escola pública do concelho", "Escola pública do concelho"),
                         (MunicipioSISOService.RetornaProveniencia(106, 180001), MunicipioSISOService.RetornaProvenienciaV2(publicas, privadas, 106, 180001)));
        }

        [Fact]
        public void ListasDeAnosECursos()
        {
            // There are 14 curricular years, code 13 being 9.º Ano. Codes 2, 8, 9 and 13 each have
            // exactly one course, and 14 has none.
            Assert.Equal(14, MunicipioSISOService.AnosCurriculares().Count);
            Assert.Equal("9.º Ano, Ensino Básico", MunicipioSISOService.AnosCurriculares().Single(a => a.Item1 == 13).Item2);
            Assert.Equal(new[] { 480, 521, 276, 277 }, new[] { 2, 8, 9, 13 }.Select(a => MunicipioSISOService.CursosPorAno(a).Single().Item1));
            Assert.Empty(MunicipioSISOService.CursosPorAno(14));
        }
    }
}
