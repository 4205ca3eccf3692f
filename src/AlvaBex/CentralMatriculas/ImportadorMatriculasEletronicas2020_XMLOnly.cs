/*
 * Turns the enrolments in an electronic enrolment XML into CandidaturaMatricula objects for one
 * school year. The constructor deserializes the stream once, and every later call reads that
 * shared XmlData. FicheirosSincronizados reports whether there is anything to import.
 * ProcessarDados then builds one candidatura per enrolment id: it finds the student, the origin
 * school, the placed school, the curricular year and the course. MatriculasGeradas returns the
 * result, so it depends on ProcessarDados having run first. Log collects readable lines about
 * updated students and about enrolments dropped because no year could be derived.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using InovarDal.DALENSINOBASICO;
using InovarDal.DALIDENT;
using InovarDal.DALMISI;
using InovarMais.Core.Extensions.Collections;
using AlvaBex.CentralCandidaturas;

namespace AlvaBex.CentralMatriculas {
    public class ImportadorMatriculasEletronicas2020_XMLOnly : IImportadorMatriculasEletronicas
    {
        /// <summary>
        /// Stamped on every candidatura. ProcessarDados uses anoL - 1 to find the previous year's
        /// school when the XML gives no origin school.
        /// </summary>
        private int anoL;
        private ProxyXML2020.ListaMatriculas XmlData;
        private List<int> idsAImportar;
        /// <summary>
        /// Enrolment ids removed because RetornaAno returned 0; LogIdsNaoImportados reads this
        /// list.
        /// </summary>
        private List<int> idsNaoImportados;
        /// <summary>
        /// Keyed by the portal enrolment id. It stays null until ProcessarDados creates it, and
        /// MatriculasGeradas reads its values.
        /// </summary>
        private Dictionary<int, CandidaturaMatricula> IdMatParaCandidatura;
        /// <summary>
        /// Year id given to every professional-course placement instead of a year parsed from the
        /// XML.
        /// </summary>
        private int _idAnoProfissional;

        public List<string> Log = new List<string>();
        private int _nrCandidaturasXML;
        public int NrCandidaturasXML
        {
            get => _nrCandidaturasXML;
            set => _nrCandidaturasXML = value;
        }
        
        /// <summary>
        /// The whole stream is deserialized here; XmlSerializer throws if the content does not
        /// match ListaMatriculas. The stream is never disposed here, so the caller still owns it.
        /// </summary>
        public ImportadorMatriculasEletronicas2020_XMLOnly(int anoLetivo, Stream ficheiroXML, int idAnoProfissional)
        {
            idsAImportar = new List<int>();
            idsNaoImportados = new List<int>();
            anoL = anoLetivo;
            _idAnoProfissional = idAnoProfissional;

            var deserializer = new XmlSerializer(typeof(ProxyXML2020.ListaMatriculas));
            XmlData = (ProxyXML2020.ListaMatriculas)deserializer.Deserialize(ficheiroXML);
            // Taken from the document's declared total, not counted from the Matricula entries, so
            // the two can differ.
            NrCandidaturasXML = XmlData.TotalMatriculas;
             
        }

        /// <summary>
        /// Appends every XML enrolment id to idsAImportar and returns true when at least one
        /// exists. Calling it again appends the ids once more.
        /// </summary>
        public bool FicheirosSincronizados()
        {
            IEnumerable<int> idsXML = XmlData.Matricula.Select(m => m.IdMatricula);

            idsAImportar.AddRange(idsXML);

            return idsAImportar.Count > 0;

        }

        public void ProcessarDados()
        {
            IdMatParaCandidatura = new Dictionary<int, CandidaturaMatricula>();
            List<string> alteradas = new List<string>();

            foreach (ProxyXML2020.Matricula mat in XmlData.Matricula)
            {
                CandidaturaMatricula candM = null;
                int nrProcesso = 0;
                // The student is matched by NIF and document number. A result of 0 means no match,
                // and the enrolment then gets a blank candidatura with PKAluno and Processo both
                // 0.
                int PKAluno = MunicipioSISOService.TryToLoadAluno(mat.Aluno.NumNif.ToString(), mat.Aluno.NumDoc);

                if (PKAluno != 0)
                {
                    nrProcesso = MunicipioSISOService.RetornaNrProcesso(PKAluno);
                    candM = new CandidaturaMatricula();
                    candM.PreLoad();

                    // The school entry with Preferencia -1 is the one read as the student's
                    // current school. Its code is tried first as a public MISI school, then as a
                    // private school.
                    ProxyXML2020.Escola escolaOrigem = mat.Escola.FirstOrDefault(x => x.Preferencia == -1);

                    if (escolaOrigem != null)
                    {
                        Escolas_Misi escolaMisi = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, escolaOrigem.CodEscola);

                        if (!escolaMisi.IsNew)
                        {
                            candM.CodAgrupamentoAtual = escolaMisi.Agrup_Id;
                            candM.CodEscolaAtual = escolaMisi.Cod_Escola;
                        }
                        else
                        {
                            EscolasPrivado_Misi privadoMisi = new EscolasPrivado_Misi(EscolasPrivado_Misi.Columns.Codigo, escolaOrigem.CodEscola);
                            if (!privadoMisi.IsNew)
                            {
                                // A private school has no separate cluster, so its code fills both
                                // the cluster and the school fields.
                                candM.CodAgrupamentoAtual = Convert.ToInt32(privadoMisi.Codigo);
                                candM.CodEscolaAtual = Convert.ToInt32(privadoMisi.Codigo);
                            }
                        }
                    }
                    else
                    {
                        // RetornaAgrupamentoEscolaMISI always returns exactly one entry, (0, 0)
                        // when nothing is found, so First() always has an element to read.
                        Dictionary<int, int> agrupEscola = RetornaAgrupamentoEscolaMISI(anoL - 1, PKAluno);
                        candM.CodAgrupamentoAtual = agrupEscola.First().Key;
                        candM.CodEscolaAtual = agrupEscola.First().Value;
                    }

                }
                if (candM == null)
                {
                    candM = new CandidaturaMatricula();
                    candM.PreLoad();
                }
                else
                {
                    // Only students who already have a record are listed as updated; new students
                    // are not logged.
                    alteradas.Add($"NIF: {mat.Aluno.NumNif} // Aluno: {RemoveEspacosDuplicados(mat.Aluno.NomeProprio + " " + mat.Aluno.Apelido)} ");   //REGISTO PARA LOG
                }

                // If the XML repeats an enrolment id, the candidatura stored earlier is reused and
                // overwritten, and the object built above is discarded.
                if (IdMatParaCandidatura.ContainsKey(mat.IdMatricula))
                    candM = IdMatParaCandidatura[mat.IdMatricula];
                else
                    IdMatParaCandidatura.Add(mat.IdMatricula, candM);

                candM.PKAluno = PKAluno;
                candM.Processo = nrProcesso;
                candM.NomeAluno = RemoveEspacosDuplicados(mat.Aluno.NomeProprio + " " + mat.Aluno.Apelido);
                candM.CodigoPostalAluno = TrataCodigoPostal(mat.Aluno.Cp4, mat.Aluno.Cp3);
                candM.LocalidadeAluno = mat.Aluno.LocalPostal;
                candM.MoradaAluno = mat.Aluno.Morada; ;
                candM.CEI = mat.Aluno.Pei.ToBoolean();
                candM.numeroDeIdentificacao = mat.Aluno.NumNif.ToString();
                candM.DataNascimentoAluno = Convert.ToDateTime(mat.Aluno.DataNascimento);

                if (mat.EncarregadoEducacao != null)
                {
                    candM.NomeEncEduc = mat.EncarregadoEducacao.NomeProprio + " " + mat.EncarregadoEducacao.Apelido;
                    candM.DocumentoIDEncEduc = mat.EncarregadoEducacao.NumDoc;
                    // Maps XML document types to internal codes: 8 becomes 5, 4 becomes 1, 2
                    // becomes 3, and any other value becomes 9.
                    if (mat.EncarregadoEducacao.TipoDoc == 8) candM.TipoDocIDEncEduc = 5;
                    else if (mat.EncarregadoEducacao.TipoDoc == 4) candM.TipoDocIDEncEduc = 1;
                    else if (mat.EncarregadoEducacao.TipoDoc == 2) candM.TipoDocIDEncEduc = 3;
                    else candM.TipoDocIDEncEduc = 9;

                    candM.MoaradaResidenciaEncEduc = mat.EncarregadoEducacao.MoradaResidencia;
                    candM.CodigoPostalResidenciaEncEduc = TrataCodigoPostal(mat.EncarregadoEducacao.Cp4Residencia, mat.EncarregadoEducacao.Cp3Residencia);
                    candM.LocalidadeResidenciaEncEduc = mat.EncarregadoEducacao.LocalPostalResidencia;
                }

                candM.ImportadaDoPortal = true;
                candM.AnoLetivo = anoL;
                candM.idMatriculaDoPortal = mat.IdMatricula;
                // Clearing the lines keeps a repeated enrolment id from piling up school lines on
                // the reused object.
                candM.Linhas.Clear();

                // Only the first school flagged Colocado is used.
                ProxyXML2020.Escola escolaColocado = mat.Escola.FirstOrDefault(e => e.Colocado);

                // Without a placement the candidatura stays in the dictionary with no lines and is
                // still returned by MatriculasGeradas.
                if (escolaColocado == null) continue;

                // A year text starting with "t" (any case) is skipped the same way: the entry is
                // kept, but its line has not been added yet.
                if (!string.IsNullOrEmpty(escolaColocado.AnoEscolaridade) && escolaColocado.AnoEscolaridade.ToLower().StartsWith("t")) continue;

                CandidaturaEscolas ce = new CandidaturaEscolas();
                ce.Irmaos = escolaColocado.TemIrmaosAFrequentar.ToBoolean();
                ce.NomeEscola = escolaColocado.NomeEscola;
                ce.CodigoEscola = escolaColocado.CodEscola.ToInt32(0);

                var ESMisi = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, ce.CodigoEscola);
                if (!ESMisi.IsNew) ce.Agrupamento = ESMisi.Agrup_Id;

                if (escolaColocado.FrequentaReligiaoEMoral.ToBoolean())
                    ce.Opcoes = "Educação Moral e Religiosa";

                candM.Linhas.Add(ce);

                if (mat.InformacaoAdicional != null)
                {
                    candM.EscalaoAbonoFamilia = mat.InformacaoAdicional.EscalaoAbonoFamilia;
                }

                IdMatParaCandidatura[mat.IdMatricula] = candM;

                candM.PaisMenoresEEstudantes = StringToBool(mat.Aluno.FilhoPaisMenores);
                bool isProfissional = IsProfissional(escolaColocado);
                int anoEscolariedade = RetornaAno(mat, escolaColocado, isProfissional);
                // A year of 0 means the XML year could not be mapped. The enrolment is taken out
                // of the result and reported by LogIdsNaoImportados.
                if (anoEscolariedade == 0)
                {
                    idsNaoImportados.Add(mat.IdMatricula);
                    IdMatParaCandidatura.Remove(mat.IdMatricula);
                    continue;
                }
                candM.Linhas.ForEach(e => e.Ano = anoEscolariedade);
                var oAno = MunicipioSISOService.AnosCurriculares().FirstOrDefault(x => x.Item1 == anoEscolariedade);
                if (oAno != null) candM.Linhas.ForEach(e => e.AnoDescricao = oAno.Item2);

                // Internal years 14 to 16 come from XML years 10 to 12, and they get no course
                // here. Every other non-professional year takes the first course listed for it, so
                // CursosPorAno must return at least one entry, or indexing [0] throws.
                if (!isProfissional && !Lists.IsIn(anoEscolariedade, 14, 15, 16))
                {
                    Tuple<int, string> oCurso = MunicipioSISOService.CursosPorAno(anoEscolariedade)[0];
                    candM.Linhas.ForEach(e => e.CodigoCurso = oCurso.Item1);
                    candM.Linhas.ForEach(e => e.Curso = oCurso.Item2);
                }

                string valorXMLParentescoEE = mat.Aluno.TipoRelacaoEE;

                // The current ParentescoEncEdu is passed as the fallback, so text that is not
                // recognised leaves it unchanged.
                candM.ParentescoEncEdu = GetParentesco(candM.ParentescoEncEdu, valorXMLParentescoEE);

                candM.NomeCurso = escolaColocado.Curso;
                candM.DataValidadeDocIdentAluno = mat.Aluno.DataValidadeDoc;

            }

            // The log gets the not-imported section first, then the updated section.
            LogIdsNaoImportados();

            if (alteradas.Count > 0)
            {
                Log.Add("");
                Log.Add("Candidaturas que foram atualizadas.");
                Log.AddRange(alteradas);
            }
        }

        /// <summary>
        /// Per-enrolment values held as strings and flags, all set through the constructor.
        /// </summary>
        class CSVData
        {
            private int _idMatricula;
            public int IdMatricula
            {
                get => _idMatricula;
                set => _idMatricula = value;
            }
            private string _anoEscolariedade;
            public string AnoEscolariedade
            {
                get => _anoEscolariedade;
                set => _anoEscolariedade = value;
            }
            private string _dadosAnoAnterior;
            public string DadosAnoAnterior
            {
                get => _dadosAnoAnterior;
                set => _dadosAnoAnterior = value;
            }
            private bool _paisMenores;
            public bool PaisMenores
            {
                get => _paisMenores;
                set => _paisMenores = value;
            }
            private string _parentescoEE;
            public string ParentescoEE
            {
                get => _parentescoEE;
                set => _parentescoEE = value;
            }
            private bool _isProfissional;
            public bool IsProfissional
            {
                get => _isProfissional;
                set => _isProfissional = value;
            }
            private string _nomeCurso;
            public string NomeCurso
            {
                get => _nomeCurso;
                set => _nomeCurso = value;
            }
            private string _dataValidadeDocAluno;
            public string DataValidadeDocAluno
            {
                get => _dataValidadeDocAluno;
                set => _dataValidadeDocAluno = value;
            }

            public CSVData(int id, string anoEsc, string anoAnterior, bool paisMenores, string parentescoEE, bool isProfissional, string nomeCurso, string dataValidadeDocAluno)
            {
                this.IdMatricula = id;
                this.AnoEscolariedade = anoEsc;
                this.DadosAnoAnterior = anoAnterior;
                this.PaisMenores = paisMenores;
                this.ParentescoEE = parentescoEE;
                this.IsProfissional = isProfissional;
                this.NomeCurso = nomeCurso;
                this.DataValidadeDocAluno = dataValidadeDocAluno;
            }
        }

        /// <summary>
        /// Case-insensitive match of "true", "s" or "1". Null, blank or anything else gives false.
        /// The value is not trimmed, so "S" gives true but " 1" gives false.
        /// </summary>
        private bool StringToBool(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;

            if (value.ToLower().IsIn("true", "s", "1")) return true;

            return false;
        }

        /// <summary>
        /// Maps the relationship text to codes 1 to 11 and falls back to valorXML. Prefix checks
        /// are broad: any text starting with "m" gives 2, and "pr" gives 9. For example, "Pai "
        /// becomes "pai" and gives 1; null or empty matches nothing and returns valorXML.
        /// </summary>
        private int GetParentesco(int valorXML, string valorCSV)
        {
            if (string.IsNullOrEmpty(valorCSV))
            {
                valorCSV = "";
            }

            string valor = valorCSV.Trim().ToLower();

            if (valor == "pai") return 1;
            if (valor == "mãe" || valor.StartsWith("m")) return 2;
            if (valor == "avô" || valor.StartsWith("avô")) return 3;
            if (valor == "avó" || valor.StartsWith("avó")) return 4;
            if (valor == "tio") return 5;
            if (valor == "tia") return 6;
            if (valor == "irmão") return 7;
            if (valor == "irmã") return 8;
            if (valor == "próprio" || valor.StartsWith("pr")) return 9;
            if (valor == "tutor") return 10;
            if (valor == "outro") return 11;

            // Second pass: the text is turned into bytes with Encoding.Default, read back as
            // UTF-8, and compared again only for the four accented relationships.
            string valor2 = System.Text.Encoding.UTF8.GetString(Encoding.Default.GetBytes(valorCSV)).Trim().ToLower();
            if (valor2 == "avô") return 3;
            if (valor2 == "avó") return 4;
            if (valor2 == "irmão") return 7;
            if (valor2 == "irmã") return 8;
            return valorXML; ;
            }

        /// <summary>
        /// Adds a header, then one NIF and name line for each XML enrolment whose id was dropped.
        /// An id that appears twice in the XML is listed twice.
        /// </summary>
        private void LogIdsNaoImportados()
        {
            if (!idsNaoImportados.Any()) return;

            Log.Add("");
            Log.Add("Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula.");

            foreach(ProxyXML2020.Matricula mat in XmlData.Matricula.Where(x => x.IdMatricula.IsIn(idsNaoImportados)).ToList())
            {
                string nome = RemoveEspacosDuplicados(mat.Aluno.NomeProprio + " " + mat.Aluno.Apelido);
                Log.Add($"NIF: {mat.Aluno.NumNif} // Aluno: {nome} ");
            }

        }

        /// <summary>
        /// Returns a new list of the dictionary's values on each call.
        /// </summary>
        public List<CandidaturaMatricula> MatriculasGeradas()
        {
            return IdMatParaCandidatura.Values.ToList();
        }

        /// <summary>
        /// Looks up the student's matriculation in the given year, excluding situation 3, and takes
        /// the school of the first row found. When no row exists, 0 is passed to
        /// EscolasAgrupamento. The result always has one entry: (Agrup_Id, Cod_Escola) when the
        /// school resolves through both tables, otherwise (0, 0).
        /// </summary>
        public Dictionary<int, int> RetornaAgrupamentoEscolaMISI(int anoLetivo, int pkAluno)
        {
            Dictionary<int, int> retorno = new Dictionary<int, int>();

            //PESQUISAR TURMA/MATRICULAR ÚLTIMO ANO
            DataTable dtEscola = InovarDal.DALENSINOBASICO.DB.Select(Turma.Columns.Fk_Escola)
                                  .From(Matricula.Schema)
                                  .InnerJoin(Turma.Pk_TurmaColumn, Matricula.Fk_TurmaColumn)
                                  .Where(Turma.Columns.AnoLectivo).IsEqualTo(anoLetivo)
                                  .And(Matricula.Columns.Fk_Aluno).IsEqualTo(pkAluno)
                                  .And(Matricula.Columns.Fk_SituacaoDaMatricula).IsNotEqualTo(3)
                                  .ExecuteDataSet().Tables[0];

            int escolaPEB = 0;

            if (dtEscola.Rows.Count > 0) escolaPEB = Convert.ToInt32(dtEscola.Rows[0][0]);

            EscolasAgrupamento _escola = new EscolasAgrupamento(escolaPEB);

            //SE ACHAR A ESCOLA EM QUE O ALUNO ESTAVA NA PEB
            if (!_escola.IsNew)
            {
                Escolas_Misi escolasMisi = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, _escola.CodigoEscolaMISI);
                if (!escolasMisi.IsNew)
                {
                    retorno.Add(escolasMisi.Agrup_Id, escolasMisi.Cod_Escola);
                    return retorno;
                }
            }

            retorno.Add(0, 0);

            return retorno;
        }

        /// <summary>
        /// A placement counts as professional only when its modality equals "cursos profissionais",
        /// ignoring case.
        /// </summary>
        private bool IsProfissional(ProxyXML2020.Escola escolaColocado)
        {
            if (escolaColocado == null) return false;
            else return escolaColocado.ModalidadeEnsino.ToLower() == "cursos profissionais";
        }

        /// <summary>
        /// Returns the internal year id, or 0 when it cannot be derived. Professional placements
        /// return _idAnoProfissional. An empty or "PRESC" year returns 2 when the previous level
        /// was pré-escolar, otherwise 1. An XML year from 1 to 12 maps to that number plus 4: "7"
        /// gives 11 and "10" gives 14.
        /// </summary>
        private int RetornaAno(ProxyXML2020.Matricula mat, ProxyXML2020.Escola escolaColocado, bool isProfissional)
        {
            if (escolaColocado == null) return 0;

            if (isProfissional)
                return _idAnoProfissional;

            if (string.IsNullOrWhiteSpace(escolaColocado.AnoEscolaridade) || escolaColocado.AnoEscolaridade.ToUpper() == "PRESC")
            {
                if (mat.AnoAnterior != null && mat.AnoAnterior.NivelEnsino.ToLower() == "pré-escolar")
                {
                    return 2;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                int retorn = 0;
                // A failed parse leaves 0, and 0 or any value above 12 falls through to 0.
                int.TryParse(escolaColocado.AnoEscolaridade, out retorn);
                if (retorn == 1) return 5;
                if (retorn == 2) return 6;
                if (retorn == 3) return 7;
                if (retorn == 4) return 8;
                if (retorn == 5) return 9;
                if (retorn == 6) return 10;
                if (retorn == 7) return 11;
                if (retorn == 8) return 12;
                if (retorn == 9) return 13;
                if (retorn == 10) return 14;
                if (retorn == 11) return 15;
                if (retorn == 12) return 16;
                return 0;
            }
        }

        /// <summary>
        /// Splits on the space character only and drops empty pieces: "  Ana   Silva " becomes "Ana
        /// Silva". Tabs and other whitespace are left in place.
        /// </summary>
        private string RemoveEspacosDuplicados(string frase)
        {
            return String.Join(" ", frase.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Builds "cp4-cp3". cp4 is kept as given when it parses to a positive number, otherwise
        /// "0000". cp3 is left-padded to three digits, or becomes "000" when it does not parse to a
        /// positive number. For example, ("1000", "5") gives "1000-005" and (null, "abc") gives
        /// "0000-000".
        /// </summary>
        private string TrataCodigoPostal(string cp4, string cp3)
        {
            string retorno = "";

            if (cp4 != null)
            {
                int i = 0;
                int.TryParse(cp4, out i);
                // cp4 is not padded, so "123" stays "123".
                retorno = i > 0 ? cp4 : "0000";
            }
            else
                retorno = "0000";

            if (cp3 != null)
            {
                int i = 0;
                int.TryParse(cp3.PadLeft(3, '0'), out i);
                retorno = retorno + "-" + (i > 0 ? cp3.PadLeft(3, '0') : "000");
            }
            else
                retorno = retorno + "-000";

            return retorno;
        }
    }
}
