/*
 * Checks Candidatura and CandidaturaCab in memory without a database. The tests cover the option
 * lines PreLoad creates, which line supplies the year and course, how full addresses are
 * formatted, the area-of-influence checks across preferences and agrupamentos, the copy made for
 * the pre-school application, and the labels for the area situation codes.
 */
using System.Collections.Generic;
using System.Linq;
using AlvaBex.CentralCandidaturas;
using Xunit;

namespace AlvaBex.Tests
{
    public class CandidaturaTests
    {
        [Fact]
        public void CandidaturaComAsSuasEscolas()
        {
            var candidatura = new Candidatura { MoradaAluno = "Rua A", CodigoPostalAluno = "4700-012", LocalidadeAluno = "Braga",
                                                MoaradaTrabalhoEncEduc = "Rua T", CodigoPostalTrabalhoEncEduc = "4700-100", LocalidadeTrabalhoEncEduc = "Braga" };
            // With no lines, and again with an empty list, CodAno and CodCurso are 0; with Id
            // unset, isNew is true.
            Assert.Equal((0, 0, true), (candidatura.CodAno, candidatura.CodCurso, candidatura.isNew()));
            candidatura.Linhas = new List<CandidaturaEscolas>();
            Assert.Equal((0, 0), (candidatura.CodAno, candidatura.CodCurso));

            candidatura.PreLoad();
            // PreLoad creates ten option lines numbered 1 to 10.
            Assert.Equal(Enumerable.Range(1, 10), candidatura.Linhas.Select(l => l.PosicaoOpcao));
            candidatura.Escola(2).Ano = 9;
            candidatura.Escola(2).CodigoCurso = 276;
            candidatura.Escola(3).Ano = 5;
            candidatura.Id = 4;
            // The expected year and course are those of option 2, not option 3, which also has a
            // year; setting Id makes isNew false.
            Assert.Equal((9, 276, false), (candidatura.CodAno, candidatura.CodCurso, candidatura.isNew()));
            // A position past the ten preloaded lines gives null.
            Assert.Null(candidatura.Escola(11));
            // Addresses read "morada, cp - localidade"; with blank guardian home fields the
            // separators remain, giving ",  - ".
            Assert.Equal(("Rua A, 4700-012 - Braga", "Rua T, 4700-100 - Braga", ",  - "),
                         (candidatura.GetMoradaCompletaResidenciaAluno(), candidatura.GetMoradaCompletaTrabalhoEncEdu(), candidatura.GetMoradaCompletaResidenciaEncEdu()));
        }

        [Fact]
        public void CandidaturaCabComAreasDeInfluenciaNasPreferencias()
        {
            var cab = new CandidaturaCab
            {
                AnoLetivo = 2021, NomeAluno = "Rui", Processo = 5, Repetente = true, ImportadaDoPortal = true, MoaradaAluno = "Rua A", CodigoPostalAluno = "4700-012", LocalidadeAluno = "Braga",
                EmailEncEduc = "ee@x.pt", TelemovelEncEduc = "912345678", ParentescoEncEduc = 2,
                LinhasCandidatura = new List<CandidaturaLinha>
                {
                    new CandidaturaLinha { OrdemPreferencia = 1, CodigoAgrupamento = 1, AnoCurricular = 5, SitInfluenciaMoradaAluno = 1 },
                    new CandidaturaLinha { OrdemPreferencia = 2, CodigoAgrupamento = 2, AnoCurricular = 6, SitInfluenciaMoradaResidenciaEncEduc = 2 },
                    new CandidaturaLinha { OrdemPreferencia = 3, CodigoAgrupamento = 1, AnoCurricular = 5, SitInfluenciaMoradaTrabalhoEncEduc = 3 }
                }
            };

            // Expects 6 from lines whose years are 5, 6 and 5.
            Assert.Equal(6, cab.GetCodAno());
            // CandidaturaCab formats addresses without the dash used by Candidatura.
            Assert.Equal(("Rua A, 4700-012 Braga", ",  "), (cab.GetMoradaCompletaResidenciaAluno(), cab.GetMoradaCompletaTrabalhoEncEdu()));
            // The argument names the preference to leave out: only preference 1 has a
            // student-address area, so leaving out 1 gives false and leaving out 2 gives true.
            Assert.Equal((false, true), (cab.TenhoAreaDefinidaMoradaAlunoNoutraPreferencia(1), cab.TenhoAreaDefinidaMoradaAlunoNoutraPreferencia(2)));
            Assert.Equal((false, true), (cab.TenhoAreaDefinidaMoradaResidenciaEENoutraPreferencia(2), cab.TenhoAreaDefinidaMoradaResidenciaEENoutraPreferencia(1)));
            // Only preference 3 has a work-address situation, and its value 3 is expected not to
            // count as a defined area.
            Assert.False(cab.TenhoAreaDefinidaMoradaTrabalhoEENoutraPreferencia(1));
            // The second argument limits the check to one agrupamento: preference 1 is in
            // agrupamento 1, so (3, 1) is true and (3, 2) is false.
            Assert.Equal((true, false), (cab.TenhoAreaDefinidaMoradaAlunoNoutraPreferenciaNoAgrupamento(3, 1), cab.TenhoAreaDefinidaMoradaAlunoNoutraPreferenciaNoAgrupamento(3, 2)));
            Assert.Equal((true, false), (cab.TenhoAreaDefinidaMoradaResidenciaEENoutraPreferenciaNoAgrupamento(1, 2), cab.TenhoAreaDefinidaMoradaResidenciaEENoutraPreferenciaNoAgrupamento(1, 1)));
            Assert.False(cab.TenhoAreaDefinidaMoradaTrabalhoEENoutraPreferenciaNoAgrupamento(1, 1));

            // The copy keeps the year, name, process, address and guardian contacts, sets
            // CodAnoAnterior to 1, clears Repetente and ImportadaDoPortal, and has no lines.
            var pre = CandidaturaCab.NovaCandidaturaParaOPre(cab);
            Assert.Equal((2021, "Rui", 5, "Rua A", 1, false, false), (pre.AnoLetivo, pre.NomeAluno, pre.Processo, pre.MoaradaAluno, pre.CodAnoAnterior, pre.Repetente, pre.ImportadaDoPortal));
            Assert.Equal(("ee@x.pt", "912345678", 2), (pre.EmailEncEduc, pre.TelemovelEncEduc, pre.ParentescoEncEduc));
            Assert.Empty(pre.LinhasCandidatura);
        }

        [Fact]
        public void LinhaComDisciplinasESituacaoDaAreaDeInfluencia()
        {
            var linha = new CandidaturaLinha { CodigoAgrupamento = 160001, DisciplinasDesejadas = new List<string> { "Inglês", "Francês" } };

            Assert.Equal("Inglês,Francês", linha.Disciplinas());
            // Codes 0, 1 and 2 give their labels in the line's own agrupamento and other codes
            // give an empty string; in another agrupamento code 2 reads just "Reclamado".
            Assert.Equal(new[] { "Não (assinale clicando)", "Sim (anule clicando)", "Reclamado, cancelar", "" },
                         new[] { 0, 1, 2, 7 }.Select(s => linha.RetornaDescricaoSitAreaInfluencia(160001, s)));
            Assert.Equal("Reclamado", linha.RetornaDescricaoSitAreaInfluencia(170001, 2));
        }
    }
}
