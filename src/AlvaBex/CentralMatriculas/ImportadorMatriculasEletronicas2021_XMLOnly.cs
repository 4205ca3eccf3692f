/*
 * Reads an enrolment XML export and turns each enrolment into a CandidaturaMatricula for the
 * admissions process, using only that file. The constructor deserializes the whole stream once
 * into XmlData. FicheirosSincronizados then collects the enrolment ids, ProcessarDados builds the
 * candidaturas keyed by IdMatricula, and MatriculasGeradas returns them, so ProcessarDados must
 * run before MatriculasGeradas. For each record the code matches an existing pupil, resolves the
 * placed school and the school year, and normalises the guardian, postcode and kinship fields.
 * Records with no detectable school year are dropped, and these are written to the public Log
 * along with the pupils that already existed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using InovarDal.DALENSINOBASICO;
using InovarDal.DALIDENT;
using InovarDal.DALMISI;
using InovarMais.Core.Extensions.Collections;
using AlvaBex.CentralCandidaturas;
using static AlvaBex.CentralMatriculas.ProxyXML2020;
using SisoDb;
using SubSonic;
using Matricula = AlvaBex.CentralMatriculas.ProxyXML2020.Matricula;

namespace AlvaBex.CentralMatriculas
{
    /// <summary>
    /// O que esta classe faz e' pegar no XML processado
    /// para carregar as candidaturas satisfatorias.
    /// As candidaturas geradas serao compativeis com o processo de admissao do SISO
    /// </summary>
    public class ImportadorMatriculasEletronicas2021_XMLOnly : IImportadorMatriculasEletronicas
    {
        /// <summary>
        /// Taken from the TotalMatriculas value declared in the XML, not from counting the
        /// Matricula elements.
        /// </summary>
        public int NrCandidaturasXML { get; set; }

        /// <summary>
        /// School year passed to the constructor; it is stamped on every candidatura, and the year
        /// before it is used to look up the pupil's previous school.
        /// </summary>
        private int anoL;

        private ListaMatriculas XmlData;
        /// <summary>
        /// Filled only by FicheirosSincronizados; ProcessarDados walks XmlData directly and never
        /// reads this list.
        /// </summary>
        private List<int> idsAImportar;

        /// <summary>
        /// Enrolment ids whose school year resolved to 0; LogIdsNaoImportados reports them after
        /// processing.
        /// </summary>
        private List<int> idsNaoImportados; 

        /// <summary>
        /// Null until ProcessarDados runs, and rebuilt from scratch on each call; MatriculasGeradas
        /// reads its values, so it throws if called first.
        /// </summary>
        private Dictionary<int, CandidaturaMatricula> IdMatParaCandidatura;

        /// <summary>
        /// Accumulates across calls and is never cleared by this class.
        /// </summary>
        public List<string> Log = new List<string>();

        /// <summary>
        /// The three reference ids are returned as the school year for professional, CEF and PIEF
        /// placements, with no check against the ano field of the XML.
        /// </summary>
        private int _idAnoProfissional;
        private int _idAnoCEF;
        private int _idAnoPIEF;

        /// <summary>
        /// O ImportadorMatriculasEletronicas tem de receber o ano letivo a ser importado,
        /// e das opcoes do PosProcessamento 
        /// o ID da referencia do ano profissional, 
        /// o ID da referencia do ano CEF
        /// o ID da referencia do ano PIEF
        /// </summary>
        /// <param name="anoLetivo"></param>
        /// <param name="ficheiroXML"></param>
        public ImportadorMatriculasEletronicas2021_XMLOnly(int anoLetivo, System.IO.Stream ficheiroXML, int idAnoProfissional, int idAnoCEF, int idAnoPIEF)
        {
            idsAImportar = new List<int>();
            idsNaoImportados = new List<int>();
            anoL = anoLetivo;
            _idAnoProfissional = idAnoProfissional;
            _idAnoCEF = idAnoCEF;
            _idAnoPIEF = idAnoPIEF; 

            // Deserializes the entire stream at construction, so a malformed file makes the
            // constructor throw before any other method can be called.
            XmlSerializer serializer = new XmlSerializer(typeof(ProxyXML2020.ListaMatriculas));
            XmlData = (ListaMatriculas)serializer.Deserialize(ficheiroXML);

            NrCandidaturasXML = XmlData.TotalMatriculas;
        }

        /// <summary>
        /// Como esta classe apenas funciona com dados do XML,
        /// apenas recolhe os ids das matriculas do XML.
        /// </summary>
        /// <returns></returns>
        public bool FicheirosSincronizados()
        {
            // Each call appends again, so calling this twice leaves every id in the list twice.
            IEnumerable<int> ints = XmlData.Matricula.Select(m => m.IdMatricula);
            idsAImportar.AddRange(ints);
            // True when the XML holds at least one enrolment.
            return idsAImportar.Count > 0;
        }

        /// <summary>
        /// Builds one candidatura per enrolment id. Matched pupils get their current school filled
        /// in, placement lines and school year are resolved, and records without a year are removed
        /// and logged.
        /// </summary>
        public void ProcessarDados()
        {
            IdMatParaCandidatura = new Dictionary<int, CandidaturaMatricula>();
            var candidaturasAtualizadas = new List<string>();

            foreach (Matricula mat in XmlData.Matricula)
            {
                CandidaturaMatricula candidatura = null;
                // A nonzero key is taken as an existing pupil matched by NIF and document number;
                // a zero key means a brand new candidatura with PKAluno and Processo left at 0.
                int pk = MunicipioSISOService.TryToLoadAluno(mat.Aluno.NumNif.ToString(), mat.Aluno.NumDoc);
                int processo = 0;
                if (pk != 0)
                {
                    processo = MunicipioSISOService.RetornaNrProcesso(pk);
                    candidatura = new CandidaturaMatricula();
                    candidatura.PreLoad();

                    // The school entry with Preferencia -1 gives the pupil's current school; it is
                    // looked up first among public schools and then among private ones by the same
                    // code.
                    Escola escolaPreferencia = mat.Escola.FirstOrDefault(x => x.Preferencia == -1);

                    if (escolaPreferencia != null)
                    {
                        Escolas_Misi esc = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, escolaPreferencia.CodEscola);
                        if (!esc.IsNew)
                        {
                            candidatura.CodAgrupamentoAtual = esc.Agrup_Id;
                            candidatura.CodEscolaAtual = esc.Cod_Escola;
                        }
                        else
                        {
                            EscolasPrivado_Misi priv = new EscolasPrivado_Misi(EscolasPrivado_Misi.Columns.Codigo, escolaPreferencia.CodEscola);
                            if (!priv.IsNew)
                            {
                                // For a private school the same Codigo fills both the grouping and
                                // the school fields.
                                candidatura.CodAgrupamentoAtual = Convert.ToInt32(priv.Codigo);
                                candidatura.CodEscolaAtual = Convert.ToInt32(priv.Codigo);
                            }
                        }
                    }
                    else
                    {
                        // ajustar o ano passa pois a candidatura da escola usada no site de inscricoes para carregar os dados
                        // podia estar na matricula anterior 
                        Dictionary<int, int> dics = RetornaAgrupamentoEscolaMISI(anoL - 1, pk);
                        // RetornaAgrupamentoEscolaMISI always returns exactly one entry, so
                        // First() cannot fail here; when nothing is found, both fields become 0.
                        candidatura.CodAgrupamentoAtual = dics.First().Key;
                        candidatura.CodEscolaAtual = dics.First().Value;
                    }

                }

                if (candidatura == null)
                {
                    candidatura = new CandidaturaMatricula();
                    candidatura.PreLoad();
                }
                else
                {
                    // Only pupils matched to an existing record are listed as updated
                    // candidaturas.
                    candidaturasAtualizadas.Add($"NIF: {mat.Aluno.NumNif} // Aluno: {RemoveEspacosDuplicados(mat.Aluno.NomeProprio + " " + mat.Aluno.Apelido)} ");
                }


                // If an IdMatricula repeats in the XML, the candidatura stored for the first
                // occurrence is reused and the one just built is discarded, so later occurrences
                // overwrite its fields.
                if (IdMatParaCandidatura.ContainsKey(mat.IdMatricula))
                    candidatura = IdMatParaCandidatura[mat.IdMatricula];
                else
                    IdMatParaCandidatura.Add(mat.IdMatricula, candidatura);

                candidatura.PKAluno = pk;
                candidatura.Processo = processo;

                candidatura.NomeAluno = RemoveEspacosDuplicados(mat.Aluno.NomeProprio + " " + mat.Aluno.Apelido);
                candidatura.CodigoPostalAluno = TrataCodigoPostal(mat.Aluno.Cp4, mat.Aluno.Cp3);
                candidatura.LocalidadeAluno = mat.Aluno.LocalPostal;
                candidatura.MoradaAluno = mat.Aluno.Morada;
                candidatura.CEI = mat.Aluno.Pei.ToBoolean();
                candidatura.numeroDeIdentificacao = mat.Aluno.NumNif.ToString();
                // Convert.ToDateTime parses using the current culture and throws on a value it
                // cannot read, which aborts the whole loop.
                candidatura.DataNascimentoAluno = Convert.ToDateTime(mat.Aluno.DataNascimento);

                if (mat.EncarregadoEducacao != null)
                {
                    candidatura.NomeEncEduc = mat.EncarregadoEducacao.NomeProprio + " " + mat.EncarregadoEducacao.Apelido;
                    candidatura.DocumentoIDEncEduc = mat.EncarregadoEducacao.NumDoc;
                    // Maps the XML document type of the guardian onto the candidatura's codes: 8
                    // gives 5, 4 gives 1, 2 gives 3, and any other value gives 9.
                    if (mat.EncarregadoEducacao.TipoDoc == 8)
                        candidatura.TipoDocIDEncEduc = 5;
                    else if (mat.EncarregadoEducacao.TipoDoc == 04)
                        candidatura.TipoDocIDEncEduc = 1;
                    else if (mat.EncarregadoEducacao.TipoDoc == 02)
                        candidatura.TipoDocIDEncEduc = 3;
                    else
                        candidatura.TipoDocIDEncEduc = 9;

                    candidatura.MoaradaResidenciaEncEduc = mat.EncarregadoEducacao.MoradaResidencia;
                    candidatura.CodigoPostalResidenciaEncEduc = TrataCodigoPostal(mat.EncarregadoEducacao.Cp4Residencia, mat.EncarregadoEducacao.Cp3Residencia);
                    candidatura.LocalidadeResidenciaEncEduc = mat.EncarregadoEducacao.LocalPostalResidencia;
                }
                candidatura.ImportadaDoPortal = true;
                candidatura.AnoLetivo = anoL;
                candidatura.idMatriculaDoPortal = mat.IdMatricula;


                // Clearing first keeps a reused candidatura for a duplicated id from collecting
                // one line per occurrence.
                candidatura.Linhas.Clear();
                // Only the school where the pupil was placed becomes a line. Without one the loop
                // moves on and the candidatura stays in the result with no lines and no school
                // year.
                Escola escolaListada = mat.Escola.FirstOrDefault(e => e.Colocado);

                if (escolaListada == null)
                    continue;

                CandidaturaEscolas oEscola = new CandidaturaEscolas();
                oEscola.Irmaos = escolaListada.TemIrmaosAFrequentar.ToBoolean();
                oEscola.NomeEscola = escolaListada.NomeEscola;
                // A code that does not convert becomes 0, and the lookup below then finds no
                // grouping.
                oEscola.CodigoEscola = escolaListada.CodEscola.ToInt32(0);
                Escolas_Misi escolaMisi = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, oEscola.CodigoEscola);
                if (!escolaMisi.IsNew)
                    oEscola.Agrupamento = escolaMisi.Agrup_Id;

                if (escolaListada.FrequentaReligiaoEMoral.ToBoolean())
                    oEscola.Opcoes = "Educação Moral e Religiosa";

                candidatura.Linhas.Add(oEscola);

                if (mat.InformacaoAdicional != null)
                {
                    candidatura.EscalaoAbonoFamilia = mat.InformacaoAdicional.EscalaoAbonoFamilia;
                }


                IdMatParaCandidatura[mat.IdMatricula] = candidatura; // Aqui estou a sobreescrever alguns dados da matricula original com dados
                                                                     // do ficheiro que foi processado antes

                candidatura.PaisMenoresEEstudantes = StringToBool(mat.Aluno.FilhoPaisMenores);

                Tuple<int, string> oAno = null;
                // The placement type decides how the year is found in RetornaAno. A "cursos
                // profissionais" modality is checked first, then a school year starting with "t",
                // then the PIEF modality.
                bool profissional = IsProfissional(escolaListada);
                bool cef = IsCEF(escolaListada);
                bool pief = IsPIEF(escolaListada);

                int anoEscolariedade = RetornaAno(mat, escolaListada, profissional, cef, pief);
                // A year of 0 means the year could not be detected. The record is kept out of the
                // result and logged, even when it was already in the dictionary from an earlier
                // duplicate.
                if (anoEscolariedade == 0)
                {
                    idsNaoImportados.Add(mat.IdMatricula);
                    IdMatParaCandidatura.Remove(mat.IdMatricula);
                    continue;
                }
                candidatura.Linhas.ForEach(e => e.Ano = anoEscolariedade);
                // The description stays empty when the id is not in the service's curricular year
                // list.
                oAno = MunicipioSISOService.AnosCurriculares().FirstOrDefault(x => x.Item1 == anoEscolariedade);
                if (oAno != null)
                    candidatura.Linhas.ForEach(e => e.AnoDescricao = oAno.Item2);

                // For regular placements outside years 14 to 16, the first course the service
                // lists for that year is used; an empty list there would throw.
                if (!profissional && !cef && !pief && !anoEscolariedade.IsIn(new[] { 14, 15, 16 }))
                {
                    var oCurso = MunicipioSISOService.CursosPorAno(anoEscolariedade)[0];
                    candidatura.Linhas.ForEach(e => e.CodigoCurso = oCurso.Item1);
                    candidatura.Linhas.ForEach(e => e.Curso = oCurso.Item2);
                }

                string parentEnc = mat.Aluno.TipoRelacaoEE;

                // The candidatura's current kinship value is passed as the fallback, so an
                // unrecognised text keeps whatever was already there.
                candidatura.ParentescoEncEdu = GetParentesco(candidatura.ParentescoEncEdu, parentEnc);

                candidatura.NomeCurso = escolaListada.Curso;

                candidatura.DataValidadeDocIdentAluno = mat.Aluno.DataValidadeDoc;
            }

            // Written after the loop so every record that was dropped is already in
            // idsNaoImportados.
            LogIdsNaoImportados();

            if (candidaturasAtualizadas.Count > 0)
            {
                Log.Add("");
                Log.Add("Candidaturas que foram atualizadas.");
                Log.AddRange(candidaturasAtualizadas);
            }
        }

        /// <summary>
        /// Case-insensitive: only "true", "s" and "1" give true; null, blank and any other text
        /// give false.
        /// </summary>
        private bool StringToBool(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return false;

            if (value.ToLower().IsIn("true", "s", "1"))
                return true;

            return false;
        }

        /// <summary>
        /// Turns the kinship text into a code from 1 to 11, matching exact words first and a few
        /// prefixes. Any text starting with "m" gives 2, and any starting with "pr" gives 9. When
        /// nothing matches, the given valorXML is returned unchanged.
        /// </summary>
        private int GetParentesco(int valorXML, string valorCSV)
        {
            if (string.IsNullOrEmpty(valorCSV))
                valorCSV = "";

            string valor = valorCSV.Trim().ToLower();

            // Order matters: "pai" must be tested before the "m" prefix, and the "avô" and "avó"
            // prefix tests come before the exact tio, tia and irmão checks, which have no prefix
            // form.
            if (valor == "pai")
                return 1;
            else if (valor == "mãe" || valor.StartsWith("m"))
                return 2;
            else if (valor == "avô" || valor.StartsWith("avô"))
                return 3;
            else if (valor == "avó" || valor.StartsWith("avó"))
                return 4;
            else if (valor == "tio")
                return 5;
            else if (valor == "tia")
                return 6;
            else if (valor == "irmão")
                return 7;
            else if (valor == "irmã")
                return 8;
            else if (valor == "próprio" || valor.StartsWith("pr"))
                return 9;
            else if (valor == "tutor")
                return 10;
            else if (valor == "outro")
                return 11;
            else
            {
                //CARACTERES ESPECIAIS ERRADOS
                byte[] latin1 = Encoding.Default.GetBytes(valorCSV);
                // The bytes are read back as UTF-8 and compared again with the four accented words
                // only.
                byte[] utf8 = latin1;
                string final = Encoding.UTF8.GetString(utf8).Trim().ToLower();

                if (final == "avô")
                    return 3;
                else if (final == "avó")
                    return 4;
                else if (final == "irmão")
                    return 7;
                else if (final == "irmã")
                    return 8;
                else
                {
                    return valorXML;
                }

            }
        }


        private class CSVData
        {
            /// <summary>
            /// Holds per-enrolment values as plain properties set once in the constructor.
            /// </summary>
            public int IdMatricula { get; set; }
            public string AnoEscolariedade { get; set; }
            public string DadosAnoAnterior { get; set; }
            public bool PaisMenores { get; set; }
            public string ParentescoEE { get; set; }
            public bool IsProfissional { get; set; }
            public string NomeCurso { get; set; }
            public string DataValidadeDocAluno { get; set; }

            public CSVData(int id, string anoEsc, string anoAnterior, bool paisMenores, string parentescoEE, bool isProfissional, string nomeCurso, string dataValidadeDocAluno)
            {
                IdMatricula = id;
                AnoEscolariedade = anoEsc;
                DadosAnoAnterior = anoAnterior;
                PaisMenores = paisMenores;
                ParentescoEE = parentescoEE;
                IsProfissional = isProfissional;
                NomeCurso = nomeCurso;
                DataValidadeDocAluno = dataValidadeDocAluno;
            }
        }

        /// <summary>
        /// Writes a heading and then one "NIF // Aluno" line for each dropped enrolment, in XML
        /// order; a duplicated id is listed once per occurrence in the XML.
        /// </summary>
        private void LogIdsNaoImportados()
        {
            if(!idsNaoImportados.Any())
                return;

            Log.Add("");
            Log.Add("Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula.");
            string nome;
            // Filters XmlData rather than the id list, so the names come from the XML record
            // itself.
            var toReport = XmlData.Matricula.Where(x => x.IdMatricula.IsIn(idsNaoImportados)).ToList();
            foreach (var matricula in toReport)
            {
                nome = RemoveEspacosDuplicados(matricula.Aluno.NomeProprio + " " + matricula.Aluno.Apelido);
                Log.Add($"NIF: {matricula.Aluno.NumNif} // Aluno: {nome} ");
            }
        }

        public List<CandidaturaMatricula> MatriculasGeradas()
        {
            // Returns a new list over the shared candidatura objects, so edits to an item also
            // change the stored one.
            return IdMatParaCandidatura.Values.ToList();
        }

        /// <summary>
        /// Finds the grouping and school code of the pupil's enrolment in the given year, skipping
        /// enrolments whose situation is 3. The result is always a single-entry dictionary, with
        /// the grouping id as key and the school code as value, or {0: 0} when any lookup fails.
        /// </summary>
        public Dictionary<int, int> RetornaAgrupamentoEscolaMISI(int anoLetivo, int pkAluno)
        {
            Dictionary<int, int> chaveAgrupamentoValorEscola = new Dictionary<int, int>();
            DataTable dt = InovarDal.DALENSINOBASICO.DB
                .Select(Turma.Columns.Fk_Escola)
                .From(InovarDal.DALENSINOBASICO.Matricula.Schema)
                .InnerJoin(Turma.Pk_TurmaColumn, InovarDal.DALENSINOBASICO.Matricula.Fk_TurmaColumn)
                .Where(Turma.Columns.AnoLectivo)
                .IsEqualTo(anoLetivo)
                .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Aluno)
                .IsEqualTo(pkAluno)
                .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_SituacaoDaMatricula)
                .IsNotEqualTo(3)
                .ExecuteDataSet().Tables[0];

            int fkEscolaMAT = 0;
            // Only the first returned row is used when the pupil has several enrolments that year.
            if (dt.Rows.Count > 0)
                fkEscolaMAT = Convert.ToInt32(dt.Rows[0][0]);

            // With no enrolment row the key 0 is looked up, and a missing record falls through to
            // the {0: 0} result.
            EscolasAgrupamento escsAgru = new EscolasAgrupamento(fkEscolaMAT);
            if (!escsAgru.IsNew)
            {
                Escolas_Misi escMISI = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, escsAgru.CodigoEscolaMISI);
                if (!escMISI.IsNew)
                {
                    chaveAgrupamentoValorEscola.Add(escMISI.Agrup_Id, escMISI.Cod_Escola);
                    return chaveAgrupamentoValorEscola;
                }
            }

            chaveAgrupamentoValorEscola.Add(0, 0);
            return chaveAgrupamentoValorEscola;
        }

        /// <summary>
        /// Verifica se a candidatura é de um CURSO PROFISSIONAL
        /// </summary>
        /// <param name="escolaColocado"></param>
        /// <returns></returns>
        private bool IsProfissional(Escola escolaColocado)
        {
            if (escolaColocado == null)
                return false;

            // The comparison ignores case but needs the exact text; a null ModalidadeEnsino would
            // throw.
            return escolaColocado.ModalidadeEnsino.ToLower() == "cursos profissionais";
        }

        /// <summary>
        /// Verifica se a matricula é de um CEF
        /// </summary>
        /// <param name="escolaColocado"></param>
        /// <returns></returns>
        private bool IsCEF(Escola escolaColocado)
        {
            if (escolaColocado == null)
                return false;

            // Any non-empty school year starting with "t" or "T" counts as CEF.
            return !string.IsNullOrEmpty(escolaColocado.AnoEscolaridade) && escolaColocado.AnoEscolaridade.ToLower().StartsWith("t");
        }

        /// <summary>
        /// Verifica se a matricula é de um PIEF
        /// </summary>
        /// <param name="escolaColocado"></param>
        /// <returns></returns>
        private bool IsPIEF(Escola escolaColocado)
        {
            if (escolaColocado == null)
                return false;

            return escolaColocado.ModalidadeEnsino.ToLower() == "programa integrado de educação e formação";
        }

        /// <summary>
        /// Determina o ano de escolariedade do aluno
        /// </summary>
        /// <param name="mat"></param>
        /// <param name="escolaColocado"></param>
        /// <param name="isProfissional"></param>
        /// <param name="isCEF"></param>
        /// <param name="isPIEF"></param>
        /// <returns></returns>
        private int RetornaAno(Matricula mat, Escola escolaColocado, bool isProfissional, bool isCEF, bool isPIEF)
        {
            if (escolaColocado == null)
                return 0;

            if (isProfissional)
                return _idAnoProfissional;

            if (isCEF)
                return _idAnoCEF;

            if (isPIEF)
                return _idAnoPIEF;

            if (string.IsNullOrWhiteSpace(escolaColocado.AnoEscolaridade) || escolaColocado.AnoEscolaridade.ToUpper() == "PRESC")
            {
                //só a titulo de info pré 98 - 2 e pré 99 -1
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
                int val = 0;
                // A text that is not a number leaves val at 0, which reaches the default case and
                // returns 0.
                int.TryParse(escolaColocado.AnoEscolaridade, out val);
                switch (val)
                {
                    case 1:
                        return 5;
                    case 2:
                        return 6;
                    case 3:
                        return 7;
                    case 4:
                        return 8;
                    case 5:
                        return 9;
                    case 6:
                        return 10;
                    case 7:
                        return 11;
                    case 8:
                        return 12;
                    case 9:
                        return 13;
                    case 10:
                        return 14;
                    case 11:
                        return 15;
                    case 12:
                        return 16;
                    default:
                        return 0;
                }
            }
        }

        private string RemoveEspacosDuplicados(string frase)
        {
            // Splitting on single spaces and dropping empty parts collapses runs of spaces and
            // trims both ends, so "  Ana   Silva " becomes "Ana Silva"; tabs are left as they are.
            return string.Join(" ", frase.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Builds "cp4-cp3". A missing, non-numeric or zero part becomes "0000" or "000". The cp3
        /// part is left-padded to three digits, so "4700" and "23" give "4700-023". The cp4 part is
        /// kept as given when positive, so "470" stays "470".
        /// </summary>
        private string TrataCodigoPostal(string cp4, string cp3)
        {
            string zipCode = "";

            int aux;
            if (cp4 != null)
            {
                aux = 0;
                int.TryParse(cp4, out aux);
                zipCode = aux > 0 ? cp4 : "0000";
            }
            else
                zipCode = "0000";

            if (cp3 != null)
            {
                aux = 0;
                int.TryParse(cp3.PadLeft(3, '0'), out aux);
                zipCode += "-" + (aux > 0 ? cp3.PadLeft(3, '0') : "000");
            }
            else
                zipCode += "-000";

            return zipCode;
        }
    }


}
