/*
 * Represents an application header: the student, parents and encarregado de educação data, plus a
 * list of CandidaturaLinha choices, one per preference. The constructor runs a single initialiser
 * that puts the tracked fields into a known state, with "0" as the identification number, empty
 * address strings and an empty line list. Query helpers scan the lines to tell whether an area of
 * influence is already marked on another preference, either overall or within one agrupamento. A
 * static factory copies the personal data into a fresh header for a new pre-school application.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvaBex.CentralCandidaturas
{
    public class CandidaturaCab
    {
        public int Id { get; set; }
        public string NumeroDeIdentificacao { get; set; }
        public string NomeAluno { get; set; }
        public string Apelido { get; set; }
        public int Processo { get; set; }
        public int PkAluno { get; set; }
        public string MoaradaAluno { get; set; }
        public string CodigoPostalAluno { get; set; }
        public string LocalidadeAluno { get; set; }
        public DateTime DataNascimento { get; set; }
        public Boolean NeeReduzTurma { get; set; }
        public Boolean NeeCei { get; set; }
        public Boolean NEEDeclarado { get; set; }
        public int EscalaoAbonoFamilia { get; set; }
        public Boolean EncarregadoDelegadoNaoResidente { get; set; }
        public string PaiNome { get; set; }
        public string PaiApelido { get; set; }
        public string MaeNome { get; set; }
        public string MaeApelido { get; set; }
        public DateTime DataEntrada { get; set; }
        public int IdExterno { get; set; }
        public int AnoLetivo { get; set; }
        public int AnoCurricular { get; set; }
        public int CodigoMunicipio { get; set; }
        public Boolean Repetente { get; set; }
        public string Proveniencia { get; set; }
        public string IdMatriculaDoPortal { get; set; }
        public bool CriadaPelaCentral { get; set; }
        public bool ImportadaDoPortal { get; set; }
        public string CandidaturaHash { get; set; }
        public int CodAnoAnterior { get; set; }
        public int CodigoAgrupamentoMISIEnvio { get; set; }
        public bool PaisEstudantesMenores { get; set; }
        public int CodigoAgrupamentoAnoAnterior { get; set; }
        public int CodigoEscolaAnoAnterior { get; set; }
        public bool CandidaturaTardia { get; set; }
        public bool CorrigidaPeloInovarAlunos { get; set; }
        public int ParentescoEncEduc { get; set; }
        public string NomeEncEduc { get; set; }
        public int TipoDocIDEncEduc { get; set; }
        public string DocumentoIDEncEduc { get; set; }
        public string MoaradaResidenciaEncEduc { get; set; }
        public string CodigoPostalResidenciaEncEduc { get; set; }
        public string LocalidadeResidenciaEncEduc { get; set; }
        public string MoaradaTrabalhoEncEduc { get; set; }
        public string CodigoPostalTrabalhoEncEduc { get; set; }
        public string LocalidadeTrabalhoEncEduc { get; set; }
        public string EmailEncEduc { get; set; }
        public string TelemovelEncEduc { get; set; }
        public bool Condicional { get; set; }
        public List<CandidaturaLinha> LinhasCandidatura { get; set; }
        public string AreaInfluenciaCasaAluno { get; set; }
        public string AreaInfluenciaTrabalhoAluno { get; set; }
        public string AreaInfluenciaCasaEncEdu { get; set; }
        public string AreaInfluenciaTrabalhoEncEdu { get; set; }
        public bool ExcluidaDaSeriacao { get; set; }
        public string JustificacaoDaExclusao { get; set; }
        public bool CandidaturaManual { get; set; }
        public string Anotacoes { get; set; }


        public CandidaturaCab()
        {
            certificarPropriedadesInicializadasSemValorDefault();
        }

        /// <summary>
        /// Gives non-null strings, "0" as the identification placeholder and a new line list, so
        /// the line helpers can run on a fresh header. Fields not listed here, such as Apelido,
        /// EmailEncEduc, TelemovelEncEduc or the AreaInfluencia strings, keep their language
        /// defaults, which is null for strings.
        /// </summary>
        private void certificarPropriedadesInicializadasSemValorDefault()
        {
            Id = 0;
            // "0" matches the convention of the NIF filters in MunicipioSISOService, where both
            // "0" and "" mean no identification number.
            NumeroDeIdentificacao = "0";
            NomeAluno = "";
            DataNascimento = DateTime.Now;
            NeeReduzTurma = false;
            NeeCei = false;
            DataEntrada = DateTime.Now; //será sempre a mesma data
            IdExterno = 0;
            AnoLetivo = 0;
            CodigoMunicipio = 0;
            Repetente = false;
            Proveniencia = "";
            IdMatriculaDoPortal = "";
            CriadaPelaCentral = false;
            CodigoAgrupamentoMISIEnvio = 0;
            PaisEstudantesMenores = false;
            CodigoAgrupamentoAnoAnterior = 0;
            CodigoEscolaAnoAnterior = 0;
            NomeEncEduc = "";
            TipoDocIDEncEduc = 0;
            DocumentoIDEncEduc = "";
            MoaradaResidenciaEncEduc = "";
            CodigoPostalResidenciaEncEduc = "";
            LocalidadeResidenciaEncEduc = "";
            MoaradaTrabalhoEncEduc = "";
            CodigoPostalTrabalhoEncEduc = "";
            LocalidadeTrabalhoEncEduc = "";
            Anotacoes = "";
            PkAluno = 0;
            LinhasCandidatura = new List<CandidaturaLinha>();
        }

        /// <summary>
        /// Highest AnoCurricular across the lines. The list must hold at least one line, because
        /// Max on an empty sequence throws, and a freshly constructed header has an empty list.
        /// </summary>
        public int GetCodAno()
        {
            return LinhasCandidatura.Select(x => x.AnoCurricular).ToList().Max();
        }

        /// <summary>
        /// Joins the parts as "morada, código postal localidade" with no dash, unlike the
        /// Candidatura formatting, so the two classes produce different text for the same data.
        /// </summary>
        public string GetMoradaCompletaResidenciaAluno()
        {
            return string.Format("{0}, {1} {2}", MoaradaAluno,CodigoPostalAluno,LocalidadeAluno);
        }
        public string GetMoradaCompletaResidenciaEncEdu()
        {
            return string.Format("{0}, {1} {2}", MoaradaResidenciaEncEduc, CodigoPostalResidenciaEncEduc, LocalidadeResidenciaEncEduc);
        }
        public string GetMoradaCompletaTrabalhoEncEdu()
        {
            return string.Format("{0}, {1} {2}", MoaradaTrabalhoEncEduc, CodigoPostalTrabalhoEncEduc, LocalidadeTrabalhoEncEduc);
        }

        /// <summary>
        /// True when any line other than the given preference has SitInfluenciaMoradaAluno equal to
        /// 1 or 2, the values CandidaturaLinha labels as marked and as reclaimed. Example: with
        /// preferences 1 (value 1) and 2 (value 0), passing 1 leaves only preference 2 and returns
        /// false, while passing 2 returns true. A preference number not present excludes nothing.
        /// </summary>
        public bool TenhoAreaDefinidaMoradaAlunoNoutraPreferencia(int OrdemPreferenciaAExcluir)
        {
            return (LinhasCandidatura.Where(x => x.OrdemPreferencia != OrdemPreferenciaAExcluir && (x.SitInfluenciaMoradaAluno == 1 || x.SitInfluenciaMoradaAluno==2)).Any());
        }
        /// <summary>
        /// Same test on SitInfluenciaMoradaResidenciaEncEduc, the encarregado's home address
        /// situation.
        /// </summary>
        public bool TenhoAreaDefinidaMoradaResidenciaEENoutraPreferencia(int OrdemPreferenciaAExcluir)
        {
            return (LinhasCandidatura.Where(x => x.OrdemPreferencia != OrdemPreferenciaAExcluir && (x.SitInfluenciaMoradaResidenciaEncEduc == 1 || x.SitInfluenciaMoradaResidenciaEncEduc == 2)).Any());
        }
        /// <summary>
        /// Same test on SitInfluenciaMoradaTrabalhoEncEduc, the encarregado's work address
        /// situation.
        /// </summary>
        public bool TenhoAreaDefinidaMoradaTrabalhoEENoutraPreferencia(int OrdemPreferenciaAExcluir)
        {
            return (LinhasCandidatura.Where(x => x.OrdemPreferencia != OrdemPreferenciaAExcluir && (x.SitInfluenciaMoradaTrabalhoEncEduc == 1 || x.SitInfluenciaMoradaTrabalhoEncEduc == 2)).Any());
        }
        /// <summary>
        /// Narrows the check to lines whose CodigoAgrupamento equals codigoAgrupamento, so a mark
        /// on a preference in another agrupamento is ignored.
        /// </summary>
        public bool TenhoAreaDefinidaMoradaAlunoNoutraPreferenciaNoAgrupamento(int OrdemPreferenciaAExcluir,int codigoAgrupamento)
        {
            return (LinhasCandidatura.Where(x => x.OrdemPreferencia != OrdemPreferenciaAExcluir && x.CodigoAgrupamento==codigoAgrupamento && (x.SitInfluenciaMoradaAluno == 1 || x.SitInfluenciaMoradaAluno == 2)).Any());
        }
        /// <summary>
        /// Agrupamento-restricted version of the encarregado home address test.
        /// </summary>
        public bool TenhoAreaDefinidaMoradaResidenciaEENoutraPreferenciaNoAgrupamento(int OrdemPreferenciaAExcluir, int codigoAgrupamento)
        {
            return (LinhasCandidatura.Where(x => x.OrdemPreferencia != OrdemPreferenciaAExcluir && x.CodigoAgrupamento == codigoAgrupamento && (x.SitInfluenciaMoradaResidenciaEncEduc == 1 || x.SitInfluenciaMoradaResidenciaEncEduc == 2)).Any());
        }
        /// <summary>
        /// Agrupamento-restricted version of the encarregado work address test.
        /// </summary>
        public bool TenhoAreaDefinidaMoradaTrabalhoEENoutraPreferenciaNoAgrupamento(int OrdemPreferenciaAExcluir, int codigoAgrupamento)
        {
            return (LinhasCandidatura.Where(x => x.OrdemPreferencia != OrdemPreferenciaAExcluir && x.CodigoAgrupamento == codigoAgrupamento && (x.SitInfluenciaMoradaTrabalhoEncEduc == 1 || x.SitInfluenciaMoradaTrabalhoEncEduc == 2)).Any());
        }

        /// <summary>
        /// Builds a new header from the student and encarregado data of candidatura. The
        /// constructor runs first, so any field not listed keeps its initial value: Id 0 makes it a
        /// new record, LinhasCandidatura is empty and DataEntrada is the current moment. Apelido,
        /// the parents' names, Condicional, the area strings and Anotacoes are not carried over.
        /// CodAnoAnterior is set to 1, and Repetente, CriadaPelaCentral and ImportadaDoPortal are
        /// forced to false whatever the source holds.
        /// </summary>
        public static CandidaturaCab NovaCandidaturaParaOPre(CandidaturaCab candidatura)
        {
            var novaCandidatura = new CandidaturaCab()
            {
                AnoLetivo = candidatura.AnoLetivo,
                CodAnoAnterior = 1,
                CodigoAgrupamentoAnoAnterior = candidatura.CodigoAgrupamentoAnoAnterior,
                CodigoAgrupamentoMISIEnvio = candidatura.CodigoAgrupamentoMISIEnvio,
                CodigoEscolaAnoAnterior = candidatura.CodigoEscolaAnoAnterior,
                CodigoMunicipio = candidatura.CodigoMunicipio,
                CodigoPostalAluno = candidatura.CodigoPostalAluno,
                CodigoPostalResidenciaEncEduc = candidatura.CodigoPostalResidenciaEncEduc,
                CodigoPostalTrabalhoEncEduc = candidatura.CodigoPostalTrabalhoEncEduc,
                CriadaPelaCentral = false,
                DataNascimento = candidatura.DataNascimento,
                DocumentoIDEncEduc = candidatura.DocumentoIDEncEduc,
                EmailEncEduc = candidatura.EmailEncEduc,
                ImportadaDoPortal = false,
                LocalidadeAluno = candidatura.LocalidadeAluno,
                LocalidadeResidenciaEncEduc = candidatura.LocalidadeResidenciaEncEduc,
                LocalidadeTrabalhoEncEduc = candidatura.LocalidadeTrabalhoEncEduc,
                MoaradaAluno = candidatura.MoaradaAluno,
                MoaradaResidenciaEncEduc = candidatura.MoaradaResidenciaEncEduc,
                MoaradaTrabalhoEncEduc = candidatura.MoaradaTrabalhoEncEduc,
                NeeCei = candidatura.NeeCei,
                NeeReduzTurma = candidatura.NeeReduzTurma,
                NomeAluno = candidatura.NomeAluno,
                NomeEncEduc = candidatura.NomeEncEduc,
                NumeroDeIdentificacao = candidatura.NumeroDeIdentificacao,
                PaisEstudantesMenores = candidatura.PaisEstudantesMenores,
                ParentescoEncEduc = candidatura.ParentescoEncEduc,
                PkAluno = candidatura.PkAluno,
                Processo = candidatura.Processo,
                Proveniencia = candidatura.Proveniencia,
                Repetente = false,
                TelemovelEncEduc = candidatura.TelemovelEncEduc,
                TipoDocIDEncEduc = candidatura.TipoDocIDEncEduc
            };
            return novaCandidatura;
        }

    
    }
}
