/*
 * Builds Candidatura objects from an electronic enrolment export made of two parts: an XML list of
 * matrículas and a semicolon-separated CSV keyed by the same matrícula id. The constructor parses
 * both streams. FicheirosSincronizados then splits the ids into those found in both files and
 * those found in only one. ProcessarDados maps each shared XML matrícula to a Candidatura, and a
 * CSV pass then sets its curricular year and course. Students that MunicipioSISOService already
 * knows get their PKAluno, process number and current school attached. MatriculasGeradas returns
 * the result and Log collects readable lines; the calls must come in this order because each step
 * reads state the previous one fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InovarDal.DALIDENT;
using Microsoft.VisualBasic.FileIO;
using System.Xml.Serialization;
using System.IO;
using InovarDal.DALMISI;
using AlvaBex.CentralCandidaturas;
using InovarDal.DALENSINOBASICO;
using InovarMais.Core.Extensions.Collections;
using InovarMais.Core.Extensions;
using ListaMatriculas = qualavex.Dal.ListaMatriculas;

namespace AlvaBex.CentralMatriculas
{
    /// <summary>
    /// One instance handles one pair of files for one school year. Its lists and dictionary are
    /// filled by the public methods in turn and are never reset, so calling FicheirosSincronizados
    /// twice adds every id a second time.
    /// </summary>
    public class ImportadorMatriculasEletronicas
    {
        #region propriedades

        /// <summary>
        /// School year given to every generated Candidatura; the fallback school lookup queries the
        /// year before it.
        /// </summary>
        private int anoL;
        private ListaMatriculas XmlData;
        /// <summary>
        /// CSV rows after the header line, split on ';'. Column 0 is the matrícula id and column 1
        /// the year description. Columns 24 and 25 are joined to decide renovacao, and column 36
        /// holds an s/n flag.
        /// </summary>
        private List<string[]> CsvData;
        /// <summary>
        /// Ids present in both files, filled by FicheirosSincronizados; ProcessarDados converts
        /// only these.
        /// </summary>
        private List<int> idsAImportar;
        /// <summary>
        /// Ids seen in just one of the files, plus the ids that ProcessarDados later drops because
        /// their year could not be worked out.
        /// </summary>
        private List<int> idsNaoImportados;
        /// <summary>
        /// Maps a matrícula id to its Candidatura. It is created by ProcessarDados, so calling
        /// MatriculasGeradas earlier throws NullReferenceException.
        /// </summary>
        private Dictionary<int, Candidatura> IdMatParaCandidatura;

        public List<string> Log = new List<string>();
        /// <summary>
        /// Copied from the XML's own TotalMatriculas value, not counted from the parsed entries.
        /// </summary>
        public int NrCandidaturasXML { get; set; }

        #endregion

        public ImportadorMatriculasEletronicas(int anoLetivo, Stream ficheiroXML, Stream ficheiroCSV)
        {
            idsAImportar = new List<int>();
            idsNaoImportados = new List<int>();

            anoL = anoLetivo;

            XmlSerializer ser = new XmlSerializer(typeof(ListaMatriculas));
            // XmlSerializer throws InvalidOperationException when the stream does not fit
            // ListaMatriculas.
            XmlData = (ListaMatriculas)ser.Deserialize(ficheiroXML);

            NrCandidaturasXML = XmlData.TotalMatriculas;

            CsvData = new List<string[]>();
            TextFieldParser CSVStream = new TextFieldParser(ficheiroCSV) { Delimiters = new[] { ";" } };
            bool first = true;
            // With quote handling off, quote characters stay in the field text, and a semicolon
            // inside quotes still splits the field.
            CSVStream.HasFieldsEnclosedInQuotes = false;
            // ReadFields returns null at the end of the stream, which ends the loop; the first
            // record is skipped as the header row.
            while (true)
            {
                string[] CSVLine = CSVStream.ReadFields();
                if (CSVLine == null) break;
                if (!first)
                    CsvData.Add(CSVLine);
                first = false;
            }

        }

        /// <summary>
        /// Example: XML ids {1,2,3} and CSV ids {2,3,4} give idsAImportar {2,3} and
        /// idsNaoImportados {1,4}. The method returns false only when no id is shared. Every CSV id
        /// must parse as an int, or Convert.ToInt32 throws FormatException.
        /// </summary>
        public bool FicheirosSincronizados()
        {
            var xmlIds = XmlData.Matricula.Select(m => m.IdMatricula);
            var csvIds = CsvData.Select(a => a[0]);
            var csvIDsToInt = CsvData.Select(a => Convert.ToInt32(a[0])).ToList();
            var ids = xmlIds.Intersect(csvIDsToInt);

            List<int> idslist = new List<int>();
            idslist.AddRange(xmlIds);
            idslist.AddRange(csvIDsToInt);

            // Removing the shared ids from the combined list leaves the ids seen in one file only;
            // Except also removes repeats.
            var difs = idslist.Except(ids);
            idsNaoImportados.AddRange(difs.Distinct());

            idsAImportar.AddRange(ids);

            return (idsAImportar.Count > 0);
        }

        public string AnosQueVaiImportar()
        {
            var anos = CsvData.Select(a => a[1]).Distinct();
            return String.Join(",", anos);
        }

        /// <summary>
        /// Requires FicheirosSincronizados first; while idsAImportar is empty, no Candidatura is
        /// produced.
        /// </summary>
        public void ProcessarDados()
        {
            IdMatParaCandidatura = new Dictionary<int, Candidatura>();
            List<string> logsAtualizados = new List<string>();

            var cdict = RetornaDicionarioIDCandidaturaAno();

            // Only XML entries whose id is in both files are processed, in XML order.
            var lMats = XmlData.Matricula.Where(x => x.IdMatricula.IsIn(idsAImportar)).ToList();

            foreach (var xMat in lMats)
            {
                Candidatura candidatura = null;

                //Quando a matricula de um aluno que já andava a estudar em TEIP for registada no ANVIR, o aluno já existe na base de dados do SISO.
                //Por isso tem de ser associado o PKAluno ao (Dados Pessoais e de Família) e o Processo (IdCandidatura) ao Processo da Candidatura
                var pkAluno = MunicipioSISOService.TryToLoadAluno(xMat.Aluno.NumNif.ToString(), xMat.Aluno.NumDoc);
                var nrProcesso = 0;
                // A pkAluno of 0 means no student was found. In that case no process number is
                // fetched and no current school is set.
                if (pkAluno != 0)
                {
                    var Ano = cdict.Try(xMat.IdMatricula, 0);
                    nrProcesso = MunicipioSISOService.RetornaNrProcesso(pkAluno);
                    candidatura = new Candidatura();
                    candidatura.PreLoad();
                    // A school entry with Preferencia -1 gives the current school. Its code is
                    // looked up first among Escolas_Misi, then among EscolasPrivado_Misi; for a
                    // private school, its single Codigo fills both the agrupamento and the school
                    // field.
                    var escola = xMat.Escola.FirstOrDefault(x => x.Preferencia == -1);
                    if (escola != null)
                    {
                        var escolaMISI = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, escola.CodEscola);
                        if (!escolaMISI.IsNew)
                        {
                            candidatura.CodAgrupamentoAtual = escolaMISI.Agrup_Id;
                            candidatura.CodEscolaAtual = escolaMISI.Cod_Escola;
                        }
                        else
                        {
                            var escolaPrivMISI = new EscolasPrivado_Misi(EscolasPrivado_Misi.Columns.Codigo, escola.CodEscola);
                            if (!escolaPrivMISI.IsNew)
                            {
                                candidatura.CodAgrupamentoAtual = Convert.ToInt32(escolaPrivMISI.Codigo);
                                candidatura.CodEscolaAtual = Convert.ToInt32(escolaPrivMISI.Codigo);
                            }
                        }
                    }
                    else
                    {
                        // Without such an entry, the school comes from the student's enrolment in
                        // the previous school year. RetornaAgrupamentoEscolaMISI always returns
                        // exactly one pair, (0, 0) when nothing is found, so First() cannot fail.
                        var dictMISIID = RetornaAgrupamentoEscolaMISI(anoL - 1, pkAluno);
                        candidatura.CodAgrupamentoAtual = dictMISIID.First().Key;
                        candidatura.CodEscolaAtual = dictMISIID.First().Value;
                    }
                }
                // A found student already has a Candidatura at this point, and its name goes to
                // the list of updated entries; any other entry gets a fresh preloaded Candidatura.
                if (candidatura == null)
                {
                    candidatura = new Candidatura();
                    candidatura.PreLoad();
                }
                else
                {
                    logsAtualizados.Add(string.Format("NIF: {0} // Aluno: {1} ", xMat.Aluno.NumNif, RemoveEspacosDuplicados(xMat.Aluno.NomeProprio + " " + xMat.Aluno.Apelido)));
                }
                // A repeated IdMatricula in the XML reuses the Candidatura already stored, so the
                // later entry overwrites its fields.
                if (IdMatParaCandidatura.ContainsKey(xMat.IdMatricula))
                    candidatura = IdMatParaCandidatura[xMat.IdMatricula];
                else
                    IdMatParaCandidatura.Add(xMat.IdMatricula, candidatura);

                candidatura.PKAluno = pkAluno;
                candidatura.Processo = nrProcesso;
                candidatura.NomeAluno = RemoveEspacosDuplicados(xMat.Aluno.NomeProprio + " " + xMat.Aluno.Apelido);
                candidatura.CodigoPostalAluno = TrataCodigoPostal(xMat.Aluno.Cp4, xMat.Aluno.Cp3);
                candidatura.LocalidadeAluno = xMat.Aluno.LocalPostal;
                candidatura.MoradaAluno = xMat.Aluno.Morada;
                candidatura.CEI = Convert.ToBoolean(xMat.InformacaoAdicional.NecessEducativasEspeciais);
                // Door number and floor or side are appended only when present. For example,
                // Morada "Rua A", NumPorta "12" and AndarLado "3 Esq" give "Rua A Nº 12, 3 Esq".
                // The guardian's home and work addresses are built the same way.
                if (!string.IsNullOrWhiteSpace(xMat.Aluno.NumPorta))
                    candidatura.MoradaAluno = candidatura.MoradaAluno + " Nº " + xMat.Aluno.NumPorta;
                if (!string.IsNullOrWhiteSpace(xMat.Aluno.AndarLado))
                    candidatura.MoradaAluno = candidatura.MoradaAluno + ", " + xMat.Aluno.AndarLado;
                candidatura.numeroDeIdentificacao = xMat.Aluno.NumNif.ToString();
                candidatura.DataNascimentoAluno = Convert.ToDateTime(xMat.Aluno.DataNascimento);
                candidatura.NomeEncEduc = xMat.EncarregadoEducacao.NomeProprio + " " + xMat.EncarregadoEducacao.Apelido;
                candidatura.DocumentoIDEncEduc = xMat.EncarregadoEducacao.NumDoc;
                // Guardian document types map 8 to 5, 4 to 1, 2 to 3, and anything else to 9.
                if (xMat.EncarregadoEducacao.TipoDoc == 8)
                    candidatura.TipoDocIDEncEduc = 5;
                else if (xMat.EncarregadoEducacao.TipoDoc == 4)
                    candidatura.TipoDocIDEncEduc = 1;
                else if (xMat.EncarregadoEducacao.TipoDoc == 2)
                    candidatura.TipoDocIDEncEduc = 3;
                else
                    candidatura.TipoDocIDEncEduc = 9;
                candidatura.MoaradaResidenciaEncEduc = xMat.EncarregadoEducacao.MoradaResidencia;
                if (!string.IsNullOrWhiteSpace(xMat.EncarregadoEducacao.NumPortaResidencia))
                    candidatura.MoaradaResidenciaEncEduc = candidatura.MoaradaResidenciaEncEduc + " Nº " + xMat.EncarregadoEducacao.NumPortaResidencia;
                if (!string.IsNullOrWhiteSpace(xMat.EncarregadoEducacao.AndarLadoResidencia))
                    candidatura.MoaradaResidenciaEncEduc = candidatura.MoaradaResidenciaEncEduc + ", " + xMat.EncarregadoEducacao.AndarLadoResidencia;
                candidatura.CodigoPostalResidenciaEncEduc = TrataCodigoPostal(xMat.EncarregadoEducacao.Cp4Residencia, xMat.EncarregadoEducacao.Cp3Residencia);
                candidatura.LocalidadeResidenciaEncEduc = xMat.EncarregadoEducacao.LocalPostalResidencia;
                candidatura.MoaradaTrabalhoEncEduc = xMat.EncarregadoEducacao.MoradaTrabalho;
                if (!string.IsNullOrWhiteSpace(xMat.EncarregadoEducacao.NumPortaTrabalho))
                    candidatura.MoaradaTrabalhoEncEduc = candidatura.MoaradaTrabalhoEncEduc + " Nº " + xMat.EncarregadoEducacao.NumPortaTrabalho;
                if (!string.IsNullOrWhiteSpace(xMat.EncarregadoEducacao.AndarLadoTrabalho))
                    candidatura.MoaradaTrabalhoEncEduc = candidatura.MoaradaTrabalhoEncEduc + ", " + xMat.EncarregadoEducacao.AndarLadoTrabalho;
                candidatura.CodigoPostalTrabalhoEncEduc = TrataCodigoPostal(xMat.EncarregadoEducacao.Cp4Trabalho, xMat.EncarregadoEducacao.Cp3Trabalho);
                candidatura.LocalidadeTrabalhoEncEduc = xMat.EncarregadoEducacao.LocalPostalTrabalho;
                candidatura.ImportadaDoPortal = true;
                candidatura.AnoLetivo = anoL;
                candidatura.idMatriculaDoPortal = xMat.IdMatricula;
                // PreLoad fills ten empty option lines. Clearing them means the placed school
                // added below is the only line.
                candidatura.Linhas.Clear();

                // Only the school marked Colocado becomes a line. If there is none, the loop moves
                // on and the Candidatura stays in the dictionary with no lines and no
                // EscalaoAbonoFamilia.
                var xEscola = xMat.Escola.FirstOrDefault(e => e.Colocado);
                if (xEscola == null)
                    continue;

                var cEscola = new CandidaturaEscolas();
                cEscola.Irmaos = xEscola.TemIrmaosAFrequentar;
                cEscola.NomeEscola = xEscola.NomeEscola;
                cEscola.CodigoEscola = xEscola.CodEscola;
                // Agrupamento stays unset when the placed school is not in Escolas_Misi.
                var escolaMISI2 = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, cEscola.CodigoEscola);
                if (!escolaMISI2.IsNew)
                    cEscola.Agrupamento = escolaMISI2.Agrup_Id;
                if (Convert.ToBoolean(xMat.InformacaoAdicional.FrequentaReligiaoEMoral))
                    cEscola.Opcoes = "Educação Moral e Religiosa";

                candidatura.Linhas.Add(cEscola);
                candidatura.EscalaoAbonoFamilia = xMat.InformacaoAdicional.EscalaoAbonoFamilia;

                IdMatParaCandidatura[xMat.IdMatricula] = candidatura;
            }

            // A second pass over the CSV fills in year data. Rows whose id has no Candidatura,
            // such as CSV-only ids, are skipped; a repeated id is applied again to the same
            // object.
            foreach (var c in CsvData)
            {
                var id = Convert.ToInt32(c[0]);
                if (IdMatParaCandidatura.ContainsKey(id))
                {
                    var m = IdMatParaCandidatura[id];

                    // A non-blank join of columns 24 and 25 counts as renovacao, which changes
                    // only the PRESC result of RetornaAno (2 instead of 1).
                    var apelidoCompletoAlterado = c[24] + c[25];

                    var renovacao = apelidoCompletoAlterado.Trim() != "";


                    var ano = c[36];
                    // Any other value leaves PaisMenoresEEstudantes as it was.
                    if (ano.ToLower() == "s")
                        m.PaisMenoresEEstudantes = true;

                    var descricao = c[1];
                    var descAno = RetornaAno(descricao, renovacao);
                    // An undetected year (0) moves the id to the not-imported list and drops its
                    // Candidatura, so it is absent from MatriculasGeradas.
                    if (descAno == 0)
                    {
                        idsNaoImportados.Add(id);
                        IdMatParaCandidatura.Remove(id);
                        continue;
                    }

                    // For example, "6.º ano" sets 10 on every line, and there is at most one line,
                    // the placed school.
                    m.Linhas.ForEach(e => e.Ano = descAno);

                    var oAno = MunicipioSISOService.AnosCurriculares().FirstOrDefault(x => x.Item1 == descAno);
                    if (oAno != null)
                        m.Linhas.ForEach(e => e.AnoDescricao = oAno.Item2);
                    // Years 14, 15 and 16 (from 10.º to 12.º ano) skip the course lookup. Every
                    // other year takes the first course CursosPorAno lists, so that list must hold
                    // at least one entry or [0] throws.
                    if (!descAno.IsIn(14, 15, 16))
                    {
                        var oCurso = MunicipioSISOService.CursosPorAno(descAno)[0];
                        m.Linhas.ForEach(e => e.CodigoCurso = oCurso.Item1);
                        m.Linhas.ForEach(e => e.Curso = oCurso.Item2);
                    }
                }
            }

            // Not-imported entries are logged before updated ones, and each group starts with a
            // blank line and a heading.
            LogIdsNaoImportados();
            if (logsAtualizados.Count > 0)
            {
                Log.Add(string.Format(""));
                Log.Add(string.Format("Candidaturas que foram atualizadas."));
                Log.AddRange(logsAtualizados);
            }
        }

        /// <summary>
        /// Names are read from the XML, so an id found only in the CSV produces no line here. An id
        /// found only in the XML is listed under this same heading.
        /// </summary>
        private void LogIdsNaoImportados()
        {
            if (!idsNaoImportados.Any())
                return;
            Log.Add(string.Format(""));
            Log.Add(string.Format("Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula."));
            var ms = XmlData.Matricula.Where(x => x.IdMatricula.IsIn(idsNaoImportados)).ToList();
            foreach (var m in ms)
            {
                var nomeAluno = RemoveEspacosDuplicados(m.Aluno.NomeProprio + " " + m.Aluno.Apelido);
                Log.Add(string.Format("NIF: {0} // Aluno: {1} ", m.Aluno.NumNif, nomeAluno));
            }
        }

        public List<Candidatura> MatriculasGeradas()
        {
            return IdMatParaCandidatura.Values.ToList();
        }

        /// <summary>
        /// Reads Fk_Escola from the student's enrolments in the given year whose
        /// Fk_SituacaoDaMatricula is not 3, and uses the first row. That school is resolved through
        /// EscolasAgrupamento to its MISI code, then to Escolas_Misi, giving one (Agrup_Id,
        /// Cod_Escola) pair. Any missing link yields (0, 0).
        /// </summary>
        public Dictionary<int, int> RetornaAgrupamentoEscolaMISI(int anoLetivo, int pkAluno)
        {
            Dictionary<int, int> AgrupEscola = new Dictionary<int, int>();

            var matriculas = InovarDal.DALENSINOBASICO.DB.Select(Turma.Columns.Fk_Escola)
                .From(InovarDal.DALENSINOBASICO.Matricula.Schema)
                .InnerJoin(Turma.Pk_TurmaColumn, InovarDal.DALENSINOBASICO.Matricula.Fk_TurmaColumn)
                .Where(Turma.Columns.AnoLectivo).IsEqualTo(anoLetivo)
                    .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Aluno).IsEqualTo(pkAluno)
                    .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_SituacaoDaMatricula).IsNotEqualTo(3)
                .ExecuteDataSet().Tables[0];

            int codInovar = 0;
            if (matriculas.Rows.Count > 0)
                codInovar = Convert.ToInt32(matriculas.Rows[0][0]);

            EscolasAgrupamento entidade = new EscolasAgrupamento(codInovar);
            if (!entidade.IsNew)
            {
                Escolas_Misi eMisi = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, entidade.CodigoEscolaMISI);
                if (!eMisi.IsNew)
                {
                    AgrupEscola.Add(eMisi.Agrup_Id, eMisi.Cod_Escola);
                    return AgrupEscola;
                }
            }

            AgrupEscola.Add(0, 0);
            return AgrupEscola;
        }

        #region metodos privados

        /// <summary>
        /// Maps each CSV id to the result of RetornaAno. The dictionary starts with the pair (0,
        /// 0), and for a repeated id the first row is kept.
        /// </summary>
        private Dictionary<int, int> RetornaDicionarioIDCandidaturaAno()
        {
            var lMatDic = new Dictionary<int, int>();
            lMatDic.Add(0, 0);
            foreach (var c in CsvData)
            {
                var id = Convert.ToInt32(c[0]);
                var descricao = c[1];
                var apelidoCompletoAlterado = c[24] + c[25];
                var renovacao = apelidoCompletoAlterado.Trim() != "";
                var ano = RetornaAno(descricao, renovacao);
                if (!lMatDic.ContainsKey(id))
                    lMatDic.Add(id, ano);


            }
            return lMatDic;
        }

        /// <summary>
        /// Exact descriptions are tested before the prefix fallbacks, which keeps "10.º ano" at 14
        /// rather than the 5 the "1." prefix would give. "13.º ano" matches nothing and returns 0.
        /// PRESC is matched case-insensitively and gives 1, or 2 when renovacao is true.
        /// descricaoAno must not be null.
        /// </summary>
        private int RetornaAno(string descricaoAno, bool renovacao)
        {
            int ano = 0;
            if (descricaoAno.ToUpper() == "PRESC" && !renovacao)
            {
                ano = 1;
            }
            else if (descricaoAno.ToUpper() == "PRESC" && renovacao)
            {
                ano = 2;
            }
            else if (descricaoAno.ToLower() == "1.º ano")
            {
                ano = 5;
            }
            else if (descricaoAno.ToLower() == "2.º ano")
            {
                ano = 6;
            }
            else if (descricaoAno.ToLower() == "3.º ano")
            {
                ano = 7;
            }
            else if (descricaoAno.ToLower() == "4.º ano")
            {
                ano = 8;
            }
            else if (descricaoAno.ToLower() == "5.º ano")
            {
                ano = 9;
            }
            else if (descricaoAno.ToLower() == "6.º ano")
            {
                ano = 10;
            }
            else if (descricaoAno.ToLower() == "7.º ano")
            {
                ano = 11;
            }
            else if (descricaoAno.ToLower() == "8.º ano")
            {
                ano = 12;
            }
            else if (descricaoAno.ToLower() == "9.º ano")
            {
                ano = 13;
            }
            else if (descricaoAno.ToLower() == "10.º ano")
            {
                ano = 14;
            }
            else if (descricaoAno.ToLower() == "11.º ano")
            {
                ano = 15;
            }
            else if (descricaoAno.ToLower() == "12.º ano")
            {
                ano = 16;
            }
            else if (descricaoAno.ToLower().StartsWith("1."))
            {
                ano = 5;
            }
            else if (descricaoAno.ToLower().StartsWith("2."))
            {
                ano = 6;
            }
            else if (descricaoAno.ToLower().StartsWith("3."))
            {
                ano = 7;
            }
            else if (descricaoAno.ToLower().StartsWith("4."))
            {
                ano = 8;
            }
            else if (descricaoAno.ToLower().StartsWith("5."))
            {
                ano = 9;
            }
            else if (descricaoAno.ToLower().StartsWith("6."))
            {
                ano = 10;
            }
            else if (descricaoAno.ToLower().StartsWith("7."))
            {
                ano = 11;
            }
            else if (descricaoAno.ToLower().StartsWith("8."))
            {
                ano = 12;
            }
            else if (descricaoAno.ToLower().StartsWith("9."))
            {
                ano = 13;
            }

            return ano;
        }

        /// <summary>
        /// Splits on spaces only and drops empty pieces, so "Rui  Costa " becomes "Rui Costa"; tabs
        /// stay inside words.
        /// </summary>
        private string RemoveEspacosDuplicados(string frase)
        {
            return String.Join(" ",
                frase.Split(new Char[] { ' ' },
                StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Any part that is missing, non-numeric or zero becomes zeros: "4700" with "5" gives
        /// "4700-005", and "abcd" with "abc" gives "0000-000". cp3 is left-padded to three digits,
        /// but a valid cp4 is kept as given, so "47" stays two digits.
        /// </summary>
        private string TrataCodigoPostal(string cp4, string cp3)
        {
            string codPostal = "";
            if (cp4 != null)
            {
                int res = 0;
                // TryParse leaves res at 0 on failure, which sends a non-numeric cp4 to "0000".
                int.TryParse(cp4, out res);
                codPostal = res > 0 ? cp4 : "0000";
            }
            else
                codPostal = "0000";

            if (cp3 != null)
            {
                int res = 0;
                int.TryParse(cp3.PadLeft(3, '0'), out res);
                codPostal = codPostal + "-" + (res > 0 ? cp3.PadLeft(3, '0') : "000");
            }
            else
                codPostal += "-000";

            return codPostal;
        }

        #endregion
    }
}
