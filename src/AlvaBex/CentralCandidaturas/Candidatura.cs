/*
 * Holds one application as a flat record with a list of school choices (Linhas), and derives its
 * curricular year and course codes from those choices. MunicipioSISOService stores and queries
 * these objects. It uses isNew to choose between insert and update, and filters on CodAno, so
 * changing Linhas changes which year queries find the record under. The constructor fills the
 * address, identification, internal-code and portal fields with empty strings, which the service's
 * report queries compare against "" to find missing data.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using InovarDal;

namespace AlvaBex.CentralCandidaturas
{
    public class Candidatura
    {
        public int Id { get; set; }
        public int Fk_CandidaturaCab { get; set; }
        public int AnoLetivo { get; set; }
        public string NomeAluno { get; set; }
        public int TipoDocIDAluno { get; set; }
        public string numeroDeIdentificacao { get; set; }
        public int Processo { get; set; }
        public int PKAluno { get; set; }
        public DateTime DataNascimentoAluno { get; set; }
        public string MoradaAluno { get; set; }
        public string CodigoPostalAluno { get; set; }

        public string LocalidadeAluno { get; set; }

        public Boolean CEI { get; set; }

        public Boolean ReduzTurma { get; set; }

        public Boolean PaisMenoresEEstudantes { get; set; }
        public Boolean Repetente { get; set; }

        public List<CandidaturaEscolas> Linhas { get; set; }
        public String PaiNome { get; set; }

        public String PaiApelido { get; set; }

        public String MaeNome { get; set; }

        public String MaeApelido { get; set; }

        public string CodigoInterno { set; get; }

        public int CodEscolaAtual { get; set; }
        public int CodAgrupamentoAtual { get; set; }

        public Boolean ImportadaDoPortal { get; set; }
        public string Proveniencia { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime UpdatedOn { get; set; }
        /// <summary>
        /// Curricular year code is the largest Ano among the lines. For lines with Ano 5, 7 and 0
        /// it is 7. With Linhas null or empty it is 0, not the exception Max would throw on an
        /// empty sequence.
        /// </summary>
        public int CodAno
        {
            get
            {
                if (Linhas == null || !Linhas.Any())
                    return 0;
                return Linhas.Max(l => l.Ano);
            }
        }

        /// <summary>
        /// Same rule applied to CodigoCurso: the highest course code across the lines, or 0 when
        /// there are none.
        /// </summary>
        public int CodCurso
        {
            get
            {
                if (Linhas == null || !Linhas.Any())
                    return 0;
                return Linhas.Max(l => l.CodigoCurso);
            }
        }

        public bool Condicional { get; set; }

        
        public int idMatriculaDoPortal { get; set; }
        public string idMatriculaDoPortalStr { get; set; }
        public int ParentescoEncEdu { get; set; }
        public string NomeEncEduc { get; set; }
        public int TipoDocIDEncEduc { get; set; }
        public string DocumentoIDEncEduc { get; set; }
        public string MoaradaResidenciaEncEduc { get; set; } 
        public string CodigoPostalResidenciaEncEduc { get; set; }
        public string LocalidadeResidenciaEncEduc { get; set; }
        public string MoaradaTrabalhoEncEduc { get; set; }
        public string CodigoPostalTrabalhoEncEduc { get; set; }
        public string LocalidadeTrabalhoEncEduc { get; set; }
        public string CodInfluenciaMoradaAluno { get; set; }
        public string CodInfluenciaMoradaTrabalhoEncEduc { get; set; }
        public string CodInfluenciaMoradaResidenciaEncEduc { get; set; }
        public int CodAnoAnterior { get; set; }
        public string EscalaoAbonoFamilia { get; set; }

        /// <summary>
        /// DataNascimentoAluno defaults to the current moment, so a record always carries a birth
        /// date even before one is entered.
        /// </summary>
        public Candidatura ()
        {
            NomeAluno = "";
            numeroDeIdentificacao = "";
            CodigoInterno = "";
            NomeEncEduc = "";
            DocumentoIDEncEduc = "";
            MoradaAluno = "";
            CodigoPostalAluno = "";
            LocalidadeAluno = "";
            CodInfluenciaMoradaAluno = "";

            MoaradaResidenciaEncEduc = "";
            CodigoPostalResidenciaEncEduc = "";
            LocalidadeResidenciaEncEduc = "";
            CodInfluenciaMoradaResidenciaEncEduc = "";

            MoaradaTrabalhoEncEduc = "";
            CodigoPostalTrabalhoEncEduc = "";
            LocalidadeTrabalhoEncEduc = "";
            CodInfluenciaMoradaTrabalhoEncEduc = "";
            ImportadaDoPortal = false;
            idMatriculaDoPortal = 0;
            idMatriculaDoPortalStr = "";
            DataNascimentoAluno = DateTime.Now;
        }


        /// <summary>
        /// Replaces any existing lines with ten blank choices numbered 1 to 10 in PosicaoOpcao, the
        /// key Escola looks up. Lines held before the call are discarded.
        /// </summary>
        public void PreLoad()
        {
            Linhas = new List<CandidaturaEscolas>();
            for (int i = 1; i <= 10; i++)
            {
                CandidaturaEscolas linha = new CandidaturaEscolas();
                linha.PosicaoOpcao = i;
                Linhas.Add(linha);
            }
        }

        public Boolean isNew()
        {
            // An Id of 0 or below marks an unsaved record. MunicipioSISOService.Save inserts in
            // that case and updates otherwise.
            return Id <= 0;
        }

        /// <summary>
        /// Returns the line whose PosicaoOpcao equals preferencia, or null when none does. Linhas
        /// must be set (for example by PreLoad), or the lookup throws.
        /// </summary>
        public CandidaturaEscolas Escola(int preferencia)
        {
            return Linhas.FirstOrDefault(e => e.PosicaoOpcao == preferencia);
        }

        /// <summary>
        /// Joins the address parts as "morada, código postal - localidade". Empty parts still keep
        /// the separators, so all-empty fields give ",  - ".
        /// </summary>
        public string GetMoradaCompletaTrabalhoEncEdu()
        {
            return String.Format("{0}, {1} - {2}", MoaradaTrabalhoEncEduc, CodigoPostalTrabalhoEncEduc, LocalidadeTrabalhoEncEduc);
        }

        /// <summary>
        /// Same pattern for the encarregado's home address fields.
        /// </summary>
        public string GetMoradaCompletaResidenciaEncEdu()
        {
            return String.Format("{0}, {1} - {2}", MoaradaResidenciaEncEduc, CodigoPostalResidenciaEncEduc, LocalidadeResidenciaEncEduc);
        }

        /// <summary>
        /// Same pattern for the student's own address fields.
        /// </summary>
        public string GetMoradaCompletaResidenciaAluno()
        {
            return String.Format("{0}, {1} - {2}", MoradaAluno, CodigoPostalAluno, LocalidadeAluno);
        }
    }
}
