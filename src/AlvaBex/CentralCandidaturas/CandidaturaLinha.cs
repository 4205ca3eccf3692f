/*
 * Models one preference line of an application: the chosen school, agrupamento, year and course,
 * sibling and subject details, and three area-of-influence situation codes. It also turns a
 * situation code into the label shown for it. The clickable wording is used only when the line
 * belongs to the agrupamento passed in.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace AlvaBex.CentralCandidaturas { 
    public class CandidaturaLinha {
        public int Id { get; set; }
        public int Fk_CandidaturaCab { get; set; }
        public string Hash { get; set; }
        public bool ConfirmadoComoNaoColocado { get; set; }
        public string NomeAluno { get; set; }
        public string NumeroDeIdentificacao { get; set; }
        public bool TemIrmaosNaEscola { get; set; }
        public int AnoLetivo { get; set; }
        public int OrdemPreferencia { get; set; }
        public int CodigoMunicipio { get; set; }
        public int CodigoAgrupamento { get; set; }
        public int CodigoEscola { get; set; }
        public int AnoCurricular { get; set; }
        public string AnoDescricao { get; set; }
        public int CodigoCurso { get; set; }
        public string NomeCurso { get; set; }
        public string NomeEscola { get; set; }
        public List<string> DisciplinasDesejadas { get; set; }
        public bool FrequentouIpssDaArea { get; set; }
        public int SitInfluenciaMoradaAluno { get; set; }
        public int SitInfluenciaMoradaTrabalhoEncEduc { get; set; }
        public int SitInfluenciaMoradaResidenciaEncEduc { get; set; }
        public string AreaInfluenciaCasaAluno { get; set; }
        public string AreaInfluenciaTrabalhoAluno { get; set; }
        public string AreaInfluenciaCasaEncEdu { get; set; }
        public string AreaInfluenciaTrabalhoEncEdu { get; set; }
        public string NomesIrmaos { get; set; }
        public string AnosFreqIrmaos { get; set; }
        public bool CriadaPelaCentral { get; set; }
        public bool InvalidadaPorForcaMaior { get; set; }
        public string JustificacaoForcaMaior { get; set; }
        public List<int> ProcessosDosIrmaos { get; set; }
        public bool Validada { get; set; }
        public bool ColocadaPorForcaMaior { get; set; }
        public bool CursoProfissional { get; set; }
        public int CodigoCursoCentral { get; set; }
        public bool DisciplinasDeOpcaoSuportadas { get; set; }
        public bool MudancaCurso { get; set; }
        public bool IntegraUnidadeELI { get; set; }

        #region Metodos
        /// <summary>
        /// Starting DisciplinasDesejadas empty lets Disciplinas return "" for a new line instead of
        /// failing on a null list.
        /// </summary>
        public CandidaturaLinha() {
            this.DisciplinasDesejadas = new List<string>();
        }
        /// <summary>
        /// Comma-joins the chosen subjects with no spaces; for example ["A", "B"] gives "A,B".
        /// </summary>
        public String Disciplinas() {
            return String.Join(",", DisciplinasDesejadas);
        }

        /// <summary>
        /// For a line in the given agrupamento, the situation becomes the action text from
        /// RetornaDescricao. Otherwise it is the SituacaoCandidatura member name for that number,
        /// which Enum.GetName returns as null when no member has that value.
        /// </summary>
        public String RetornaDescricaoSitAreaInfluencia(int _codigoAgrupamento, int _situacao) {
            if (this.CodigoAgrupamento == _codigoAgrupamento) {
                return RetornaDescricao(_situacao);
            }
            else return Enum.GetName(typeof(SituacaoCandidatura), _situacao);
        }

        /// <summary>
        /// Maps 1, 2 and 0 to their labels and any other value to an empty string.
        /// </summary>
        private String RetornaDescricao(int situacao) {
            if (situacao == 1) return "Sim (anule clicando)";
            else if (situacao == 2) return "Reclamado, cancelar";
            else if (situacao == 0) return "Não (assinale clicando)";
            else return "";
        }

        #endregion
    }
}
