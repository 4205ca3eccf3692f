/*
 * Builds CandidaturaMatricula records from an electronic enrolment export made of an XML file and
 * a semicolon-separated CSV file describing the same enrolments. The constructor deserializes the
 * XML and indexes the CSV rows by enrolment number. FicheirosSincronizados must then be called to
 * pick the ids present in both files, before ProcessarDados turns each of those XML enrolments
 * into a candidatura. ProcessarDados looks the pupil up in existing records for the process number
 * and current school, takes names, addresses and guardian from the XML, and takes the school year,
 * course and relationship from the CSV. Results are read through MatriculasGeradas, and skipped or
 * updated enrolments are written as text lines into Log; the id lists and the id-to-candidatura
 * map are instance state shared by these steps, so one instance serves one import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using InovarDal;
using InovarDal.DALIDENT;
using InovarDal.DALMISI;
using InovarMais.Core.Extensions.Collections;
using AlvaBex.CentralCandidaturas;
using Microsoft.VisualBasic.FileIO;
using static AlvaBex.CentralMatriculas.ProxyXML2019;
using SubSonic;
using CandidaturaMatricula = AlvaBex.CentralMatriculas.CandidaturaMatricula;

namespace AlvaBex.CentralMatriculas
{

    public class ImportadorMatriculasEletronicas2019
    {
        /// <summary>
        /// School year of the import; stored on every candidatura and, minus one, used to find the
        /// pupil's previous enrolment when the XML gives no school of origin.
        /// </summary>
        private int anoL;
        ProxyXML2019.ListaMatriculas XmlData;
        /// <summary>
        /// CSV rows keyed by enrolment number; when a number repeats, the last row read is kept.
        /// </summary>
        private Dictionary<int, CSVData> CsvData = new Dictionary<int, CSVData>();

        /// <summary>
        /// Human-readable report lines appended by ProcessarDados: first the enrolments not
        /// imported, then the ones matched to an existing pupil.
        /// </summary>
        public List<String> Log = new List<string>();

        /// <summary>
        /// Enrolment ids present in both files, filled by FicheirosSincronizados; ProcessarDados
        /// handles only these.
        /// </summary>
        private List<int> idsAImportar;
        /// <summary>
        /// Ids left out: those found in only one file, plus those whose school year could not be
        /// resolved during ProcessarDados.
        /// </summary>
        private List<int> idsNaoImportados;
        public int NrCandidaturasXML { get; set; }

        /// <summary>
        /// Result map from portal enrolment id to the candidatura built for it; it is created anew
        /// by each ProcessarDados call.
        /// </summary>
        private Dictionary<int, CandidaturaMatricula> IdMatParaCandidatura;

        /// <summary>
        /// Curricular year code that RetornaAno returns for any professional-course row, whatever
        /// its year column says.
        /// </summary>
        private int _idAnoProfissional;

        /// <summary>
        /// Both streams are read fully here: the XML into XmlData, whose TotalMatriculas becomes
        /// NrCandidaturasXML, and the CSV into CsvData.
        /// </summary>
        public ImportadorMatriculasEletronicas2019(int anoLetivo, Stream ficheiroXML, Stream ficheiroCSV, int idAnoProfissional)
        {
            idsAImportar = new List<int>();
            idsNaoImportados = new List<int>();
            anoL = anoLetivo;
            _idAnoProfissional = idAnoProfissional;
            XmlSerializer xml = new XmlSerializer(typeof(ProxyXML2019.ListaMatriculas));
            XmlData = (ProxyXML2019.ListaMatriculas)xml.Deserialize(ficheiroXML);
            NrCandidaturasXML = XmlData.TotalMatriculas;
            CsvData = GetDataCSVFile(ficheiroCSV);
        }

        /// <summary>
        /// Reads the CSV header to find eight columns by their exact text, then turns each data row
        /// into a CSVData keyed by enrolment number. If any of the columns is missing, the result
        /// is empty, so FicheirosSincronizados later finds no common ids. A row is used only when
        /// it has more fields than the highest column index; for example, with indexes up to 7, a
        /// row of 7 fields is skipped.
        /// </summary>
        private Dictionary<int, CSVData> GetDataCSVFile(Stream ficheiroCSV)
        {
            Dictionary<int, CSVData> result = new Dictionary<int, CSVData>();
            int indexIdMatricula = -1;
            int indexAnoEsc = -1;
            int indexAnoAnterior = -1;
            int indexPaisMenores = -1;
            int indexParentesco = -1;
            int indexModalidadeEnsino = -1;
            int indexCurso = -1;
            int indexDataValidadeDocAluno = -1;


            using (var parser = new TextFieldParser(ficheiroCSV))
            {
                // Fields are split on ';' with no quote handling, so a ';' inside a value shifts
                // the columns of that row.
                parser.SetDelimiters(";");
                parser.HasFieldsEnclosedInQuotes = false;

                string[] headerLine = parser.ReadFields();
               


                for (int i = 0; i < headerLine.Length; i++)
                {
                    string colName = headerLine[i];
                    if (colName == "NºMatricula")
                        indexIdMatricula = i;
                    else if (colName == "EE.Parentesco")
                        indexParentesco = i;
                    else if (colName == "Aluno.Pais Estudantes Menores")
                        indexPaisMenores = i;
                    else if (colName == "Aluno.Ano escolaridade")
                        indexAnoEsc = i;
                    else if (colName == "Escola ano anterior")
                        indexAnoAnterior = i;
                    else if (colName == "Modalidade Ensino")
                        indexModalidadeEnsino = i;
                    else if (colName == "Curso")
                        indexCurso = i;
                    else if (colName == "Aluno.DataValidade")
                        indexDataValidadeDocAluno = i;
                }


                int[] colIndexes = { indexIdMatricula, indexAnoEsc, indexAnoAnterior, indexPaisMenores, indexParentesco,indexModalidadeEnsino, indexCurso, indexDataValidadeDocAluno };

                if (colIndexes.Any(x => x < 0))
                    return result;

                int maxIndex = colIndexes.Max();
                while (!parser.EndOfData)
                {
                    string[] dataFile = parser.ReadFields();
                    if (dataFile.Length > maxIndex)
                    {
                        int idMatricula = dataFile[indexIdMatricula].ToInt32();
                        // Both flags compare without regard to case: 's' marks parents who are
                        // underage students, and the text 'cursos profissionais' in the modality
                        // column marks a professional course.
                        bool pais = dataFile[indexPaisMenores].ToLower() == "s";
                        bool isProfissional = dataFile[indexModalidadeEnsino].ToLower() == "cursos profissionais";
                        CSVData y = new CSVData(idMatricula,dataFile[indexAnoEsc],dataFile[indexAnoAnterior],pais, dataFile[indexParentesco], isProfissional, dataFile[indexCurso], dataFile[indexDataValidadeDocAluno] );
                        result[idMatricula] = y;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Splits the ids into those to import (found in both files) and those not imported (found
        /// in only one), appending to the instance lists, and returns whether at least one id can
        /// be imported. Example: XML ids {1,2,3} and CSV ids {2,3,4} give idsAImportar {2,3} and
        /// idsNaoImportados {1,4}.
        /// </summary>
        public bool FicheirosSincronizados()
        {
            var idsXML = from m in XmlData.Matricula
                         select m.IdMatricula;

            var idsCSV = (from a in CsvData.Values
                         select a.IdMatricula).ToList();

            // Intersect yields each common id once, even if the XML repeats it.
            var intercecao = idsXML.Intersect(idsCSV);

            var todosIds = new List<int>();

            todosIds.AddRange(idsXML);
            todosIds.AddRange(idsCSV);

            // Except also drops repeats, so every id found in only one file is listed once.
            var naoPresentes = todosIds.Except(intercecao);

            idsNaoImportados.AddRange(naoPresentes.Distinct());
            idsAImportar.AddRange(intercecao);

            return idsAImportar.Count > 0;
        }

        /// <summary>
        /// Builds one candidatura per XML enrolment in idsAImportar, so FicheirosSincronizados must
        /// run first. Pupil identity and current school come from existing records, personal and
        /// guardian data from the XML, and the school year, course, relationship and document
        /// expiry from the CSV row with the same id. Rows whose year resolves to 0 are dropped and
        /// logged.
        /// </summary>
        public void ProcessarDados()
        {
            IdMatParaCandidatura = new Dictionary<int, CandidaturaMatricula>();
            List<String> atualizados = new List<string>();
            var matriculas = (from m in XmlData.Matricula where m.IdMatricula.IsIn(idsAImportar) select m).ToList();
            foreach (ProxyXML2019.Matricula m in matriculas)
            {

                CandidaturaMatricula row = null;
                int PKAluno = 0;
                int processo = 0;
                
                // Looks the pupil up by NIF and document number; 0 is taken as no existing pupil,
                // which leaves Processo at 0 and skips the current-school lookup.
                PKAluno = MunicipioSISOService.TryToLoadAluno(m.Aluno.NumNif.ToString(), m.Aluno.NumDoc);
                if (PKAluno != 0)
                {
                    processo = MunicipioSISOService.RetornaNrProcesso(PKAluno);
                    row = new CandidaturaMatricula();
                    row.PreLoad();
                    // The XML school entry whose Preferencia is -1 is read as the school of
                    // origin. Its code is tried first as a public school, then as a private one;
                    // if neither exists, the current codes stay as PreLoad left them.
                    var escolaOrigem = m.Escola.Where(x => x.Preferencia == -1).FirstOrDefault();
                    if (escolaOrigem != null)
                    {
                        Escolas_Misi escolaMisi = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, escolaOrigem.CodEscola);
                        if (!escolaMisi.IsNew)
                        {
                            row.CodAgrupamentoAtual = escolaMisi.Agrup_Id;
                            row.CodEscolaAtual = escolaMisi.Cod_Escola;
                        }
                        else
                        {
                            EscolasPrivado_Misi escolaPriv = new EscolasPrivado_Misi(EscolasPrivado_Misi.Columns.Codigo, escolaOrigem.CodEscola);
                            if (!escolaPriv.IsNew)
                            {
                                // For a private school, the same Codigo is used as both the
                                // agrupamento code and the school code.
                                row.CodAgrupamentoAtual = Convert.ToInt32(escolaPriv.Codigo);
                                row.CodEscolaAtual = Convert.ToInt32(escolaPriv.Codigo);
                            }
                        }
                    }
                    else
                    {
                        // Without a school of origin in the XML, the pupil's enrolment in the
                        // previous school year is used instead. That method always returns exactly
                        // one pair, (0, 0) when nothing is found, so First() always has an entry.
                        var vals = RetornaAgrupamentoEscolaMISI(anoL - 1, PKAluno);
                        row.CodAgrupamentoAtual = vals.First().Key;
                        row.CodEscolaAtual = vals.First().Value;
                    }
                }
                // An unknown pupil still gets a candidatura; only matched pupils are listed in the
                // section for updated candidaturas.
                if (row == null)
                {
                    row = new CandidaturaMatricula();
                    row.PreLoad();
                }
                else
                {
                    atualizados.Add(String.Format("NIF: {0} // Aluno: {1} ", m.Aluno.NumNif, RemoveEspacosDuplicados(m.Aluno.NomeProprio + " " + m.Aluno.Apelido)));
                }
                

                // If the XML repeats an enrolment id, the candidatura stored for its first
                // occurrence is reused and overwritten with this occurrence's data, and the row
                // just built is dropped.
                if(IdMatParaCandidatura.ContainsKey(m.IdMatricula))
                    row = IdMatParaCandidatura[m.IdMatricula];
                else
                    IdMatParaCandidatura.Add(m.IdMatricula, row);

                row.PKAluno = PKAluno;
                row.Processo = processo;
                row.NomeAluno = RemoveEspacosDuplicados(m.Aluno.NomeProprio + " " + m.Aluno.Apelido);
                row.CodigoPostalAluno = TrataCodigoPostal(m.Aluno.Cp4, m.Aluno.Cp3);
                row.LocalidadeAluno = m.Aluno.LocalPostal;
                row.MoradaAluno = m.Aluno.Morada;
                row.CEI = Convert.ToBoolean(m.InformacaoAdicional.NecessEducativasEspeciais);
                row.numeroDeIdentificacao = m.Aluno.NumNif.ToString();
                row.DataNascimentoAluno = Convert.ToDateTime(m.Aluno.DataNascimento);
                
                
                row.NomeEncEduc = m.EncarregadoEducacao.NomeProprio + " " + m.EncarregadoEducacao.Apelido;
                row.DocumentoIDEncEduc = m.EncarregadoEducacao.NumDoc;
                
                
                    
                // XML document types 8, 4 and 2 map to the CC, Passaporte and Residencia codes;
                // any other type is stored as 9.
                if(m.EncarregadoEducacao.TipoDoc == 8) row.TipoDocIDEncEduc = (int)CandidaturasMunicipioSISO.DocsIdentificacao.CC;
                else if(m.EncarregadoEducacao.TipoDoc == 4) row.TipoDocIDEncEduc = (int)CandidaturasMunicipioSISO.DocsIdentificacao.Passaporte;
                else if(m.EncarregadoEducacao.TipoDoc == 2) row.TipoDocIDEncEduc = (int)CandidaturasMunicipioSISO.DocsIdentificacao.Residencia;
                else row.TipoDocIDEncEduc = 9;
                    
                // The XML relationship is kept only as a fallback; GetParentesco later replaces it
                // when the CSV value is recognised.
                row.ParentescoEncEdu = m.EncarregadoEducacao.Parentesco;
                row.MoaradaResidenciaEncEduc = m.EncarregadoEducacao.MoradaResidencia;
                row.CodigoPostalResidenciaEncEduc = TrataCodigoPostal(m.EncarregadoEducacao.Cp4Residencia, m.EncarregadoEducacao.Cp3Residencia);
                row.LocalidadeResidenciaEncEduc = m.EncarregadoEducacao.LocalPostalResidencia;
                row.ImportadaDoPortal = true;
                row.AnoLetivo = anoL;
                row.idMatriculaDoPortal = m.IdMatricula;

                // Linhas is emptied so the candidatura holds at most the one line for the school
                // where the pupil was placed (Colocado).
                row.Linhas.Clear();
                // When no school is marked Colocado, the candidatura stays in the result with no
                // school line, no EscalaoAbonoFamilia and none of the CSV fields applied.
                var escola = m.Escola.Where(e => e.Colocado).FirstOrDefault();
                if (escola == null)
                {
                }
                else
                {
                    AlvaBex.CentralCandidaturas.CandidaturaEscolas escolaC = new AlvaBex.CentralCandidaturas.CandidaturaEscolas();
                    escolaC.Irmaos = escola.TemIrmaosAFrequentar;
                    escolaC.NomeEscola = escola.NomeEscola;
                    escolaC.CodigoEscola = escola.CodEscola;
                    Escolas_Misi esc = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, escolaC.CodigoEscola);
                    if (!esc.IsNew)
                        escolaC.Agrupamento = esc.Agrup_Id;
                    // Sets the Opcoes text when the XML says the pupil attends religion and moral
                    // education.
                    if (Convert.ToBoolean(m.InformacaoAdicional.FrequentaReligiaoEMoral))
                        escolaC.Opcoes = "Educação Moral e Religiosa";
                    row.Linhas.Add(escolaC);
                    row.EscalaoAbonoFamilia = m.InformacaoAdicional.EscalaoAbonoFamilia;
                    IdMatParaCandidatura[m.IdMatricula] = row;
                    // Without a CSV row for this id, the candidatura keeps its school line but
                    // gets no CSV-derived fields.
                    if (!CsvData.ContainsKey(m.IdMatricula))
                    {
                        continue;
                    }


                    CSVData csvData = CsvData[m.IdMatricula];
                    // A non-blank previous-school column marks a renewal, which makes RetornaAno
                    // pick the second pre-school year instead of the first for a blank or 'PRESC'
                    // year.
                    bool matriculalAnoAnterior = csvData.DadosAnoAnterior.Trim() != "";

                    row.PaisMenoresEEstudantes = csvData.PaisMenores;
                    
                    // A year text beginning with 't', in any case, stops processing here: the
                    // candidatura is kept with its school line and the parents flag, but without
                    // year, course, CSV relationship, course name or document expiry.
                    if(csvData.AnoEscolariedade.ToLower().StartsWith("t")) continue;
                    int anoEscolariedade = RetornaAno(csvData.AnoEscolariedade, matriculalAnoAnterior, csvData.IsProfissional);
                    // A year that RetornaAno cannot resolve comes back as 0. The id is then moved
                    // to the not-imported list and its candidatura is removed from the result.
                    // This also happens for professional courses when _idAnoProfissional is 0.
                    if (anoEscolariedade == 0)
                    {
                        idsNaoImportados.Add(m.IdMatricula);
                        IdMatParaCandidatura.Remove(m.IdMatricula);
                        continue;
                    }
                    row.Linhas.ForEach(e => e.Ano = anoEscolariedade);

                    // AnoDescricao is filled only when AnosCurriculares has an entry whose code
                    // equals the resolved year.
                    var oAno =
                        MunicipioSISOService.AnosCurriculares().FirstOrDefault(x => x.Item1 == anoEscolariedade);
                    if(oAno != null)
                        row.Linhas.ForEach(e => e.AnoDescricao = oAno.Item2);

                    // For non-professional rows outside codes 14, 15 and 16 (the codes RetornaAno
                    // gives for the plain numbers 10, 11 and 12), the first course listed for that
                    // year is assigned; the other rows keep the course unset.
                    if (!csvData.IsProfissional && !anoEscolariedade.IsIn(14, 15, 16))
                    {
                        var oCurso = MunicipioSISOService.CursosPorAno(anoEscolariedade)[0];
                        row.Linhas.ForEach(e => e.CodigoCurso = oCurso.Item1);
                        row.Linhas.ForEach(e => e.Curso = oCurso.Item2);
                    }

                    String parentescoCSV = csvData.ParentescoEE;

                    row.ParentescoEncEdu = GetParentesco(row.ParentescoEncEdu, parentescoCSV);

                    row.NomeCurso = csvData.NomeCurso;
                    row.DataValidadeDocIdentAluno = csvData.DataValidadeDocAluno;
                }
                
            }

            // Not-imported ids are logged before updated ones, and each section gets a blank line
            // and a heading only when it has entries.
            LogIdsNaoImportados();
            if (atualizados.Count > 0)
            {
                Log.Add("");
                Log.Add("Candidaturas que foram atualizadas.");
                Log.AddRange(atualizados);
            }
        }

        /// <summary>
        /// Maps the guardian's relationship text from the CSV to a numeric code, falling back to
        /// the XML code when nothing matches. The tests run in order, so any text starting with 'm'
        /// gives 2 and any text starting with 'pr' gives 9. Null or blank input returns valorXML.
        /// </summary>
        private int GetParentesco(int valorXML, string valorCSV)
        {
            if (String.IsNullOrEmpty(valorCSV)) valorCSV = "";

            var parentesco = valorCSV.Trim().ToLower();
            if (parentesco == "pai") return 1;
            else if (parentesco == "mãe" || parentesco.StartsWith("m")) return 2;
            else if (parentesco == "avô" || parentesco.StartsWith("avô")) return 3;
            else if (parentesco == "avó" || parentesco.StartsWith("avó")) return 4;
            else if (parentesco == "tio") return 5;
            else if (parentesco == "tia") return 6;
            else if (parentesco == "irmão") return 7;
            else if (parentesco == "irmã") return 8;
            else if (parentesco == "próprio" || parentesco.StartsWith("pr")) return 9;
            else if (parentesco == "tutor") return 10;
            else if (parentesco == "outro") return 11;
            else
            {
                // Reinterprets the string's bytes in the system default encoding as UTF-8 and
                // retries the accented forms, so text whose accents were read with a mismatched
                // encoding can still match.
                string utf8 = Encoding.UTF8.GetString(Encoding.Default.GetBytes(valorCSV)).Trim().ToLower();

                if (utf8 == "avô") return 3;
                else if (utf8 == "avó") return 4;
                else if (utf8 == "irmão") return 7;
                else if (utf8 == "irmã") return 8;
                else
                {
                    return valorXML;
                }
          
            }

        }

        /// <summary>
        /// Lists, under one heading, every not-imported id that appears in the XML, whether it was
        /// dropped for lacking a CSV row or for an unresolved year; ids found only in the CSV have
        /// no XML entry and are not listed.
        /// </summary>
        private void LogIdsNaoImportados()
        {
            if (!idsNaoImportados.Any())
                return;

            Log.Add("");
            Log.Add("Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula.");
            foreach (var m in (from x in XmlData.Matricula where x.IdMatricula.IsIn(idsNaoImportados) select x).ToList())
            {
                String nomeAluno = RemoveEspacosDuplicados(m.Aluno.NomeProprio + " " + m.Aluno.Apelido);
                Log.Add(String.Format("NIF: {0} // Aluno: {1} ", m.Aluno.NumNif, nomeAluno));
            }
        }


        /// <summary>
        /// Returns a new list of the current map's values; ProcessarDados must have run first,
        /// because the map is created there.
        /// </summary>
        public List<CandidaturaMatricula> MatriculasGeradas()
        {
            return IdMatParaCandidatura.Values.ToList();
        }

        /// <summary>
        /// One CSV row, holding the columns GetDataCSVFile located by header name, as raw text
        /// except for the id and the two flags.
        /// </summary>
        private class CSVData
        {
            public int IdMatricula { get; set; }
            public string AnoEscolariedade { get; set; }
            public string DadosAnoAnterior { get; set; }
            public bool PaisMenores { get; set; }
            public string ParentescoEE { get; set; }
            public bool IsProfissional { get; set; }

            public String NomeCurso { get; set; }
            public String DataValidadeDocAluno { get; set; }

            public CSVData(int id, String anoEsc, String anoAnterior, bool paisMenores, String parentescoEE, bool isProfissional, String nomeCurso, String dataValidadeDocAluno)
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
        /// Finds the school of the pupil's first non-cancelled class enrolment in the given school
        /// year and translates it into an (agrupamento, school) pair of MISI codes. The result
        /// always holds exactly one entry: that pair when both the local school and its MISI record
        /// exist, otherwise (0, 0).
        /// </summary>
        public Dictionary<int, int> RetornaAgrupamentoEscolaMISI(int anoLetivo, int pkAluno)
        {
            Dictionary<int, int> result = new Dictionary<int, int>();
            DataTable turma = InovarDal.DALENSINOBASICO.DB.Select(InovarDal.DALENSINOBASICO.Turma.Columns.Fk_Escola).From(InovarDal.DALENSINOBASICO.Matricula.Schema)
                .InnerJoin(InovarDal.DALENSINOBASICO.Turma.Pk_TurmaColumn, InovarDal.DALENSINOBASICO.Matricula.Fk_TurmaColumn)
                .Where(InovarDal.DALENSINOBASICO.Turma.Columns.AnoLectivo).IsEqualTo(anoLetivo)
                .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Aluno).IsEqualTo(pkAluno)
                .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_SituacaoDaMatricula).IsNotEqualTo(3) // nao anulada
                .ExecuteDataSet().Tables[0];


            // With no enrolment found, the id stays 0 and the lookups below decide the result.
            int idEscola = 0;
            if (turma.Rows.Count > 0)
                idEscola = Convert.ToInt32(turma.Rows[0][0]);
            

            EscolasAgrupamento eOrigemProposta = new EscolasAgrupamento(idEscola);
            if (!eOrigemProposta.IsNew)
            {
                Escolas_Misi escola = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, eOrigemProposta.CodigoEscolaMISI);
                if (!escola.IsNew)
                {
                    result.Add(escola.Agrup_Id, escola.Cod_Escola);
                    return result;
                }
            }
            result.Add(0, 0);
            return result;
        }

        /// <summary>
        /// Turns the CSV year text into a curricular year code. Professional rows return
        /// _idAnoProfissional directly. A plain number n from 1 to 12 gives n + 4 (for example '3'
        /// gives 7), and no text branch below matches a plain number. Blank or 'PRESC' gives the
        /// first pre-school year, or the second for a renewal. '1.º ano' to '12.º ano' map to the
        /// matching basic or secondary year, and other text starting with '1.' to '9.' maps to the
        /// basic years. Anything else returns 0.
        /// </summary>
        private int RetornaAno(string descricaoAno, bool renovacao, bool isProfissional)
        {
            if (isProfissional) return _idAnoProfissional; 
            int ano = 0;

            int numAno;
            int.TryParse(descricaoAno, out numAno);
            if (numAno > 0)
            {
                if (numAno == 1) ano = 5;
                if (numAno == 2) ano = 6;
                if (numAno == 3) ano = 7;
                if (numAno == 4) ano = 8;
                if (numAno == 5) ano = 9;
                if (numAno == 6) ano = 10;
                if (numAno == 7) ano = 11;
                if (numAno == 8) ano = 12;
                if (numAno == 9) ano = 13;
                if (numAno == 10) ano = 14;
                if (numAno == 11) ano = 15;
                if (numAno == 12) ano = 16;
            }

            if ((String.IsNullOrWhiteSpace(descricaoAno) || descricaoAno.ToUpper() == "PRESC") && !renovacao)
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano1Prescolar;
            }
            else if ((String.IsNullOrWhiteSpace(descricaoAno) || descricaoAno.ToUpper() == "PRESC") && renovacao)
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano2Prescolar;
            }
            else if (descricaoAno.ToLower() == "1.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano1Basico;
            }
            else if (descricaoAno.ToLower() == "2.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano2Basico;
            }
            else if (descricaoAno.ToLower() == "3.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano3Basico;
            }
            else if (descricaoAno.ToLower() == "4.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano4Basico;
            }
            else if (descricaoAno.ToLower() == "5.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano5Basico;
            }
            else if (descricaoAno.ToLower() == "6.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano6Basico;
            }
            else if (descricaoAno.ToLower() == "7.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano7Basico;
            }
            else if (descricaoAno.ToLower() == "8.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano8Basico;
            }
            else if (descricaoAno.ToLower() == "9.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano9Basico;
            }
            else if (descricaoAno.ToLower() == "10.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano10Secundario;
            }
            else if (descricaoAno.ToLower() == "11.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano11Secundario;
            }
            else if (descricaoAno.ToLower() == "12.º ano")
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano12Secundario;
            }
            else if (descricaoAno.ToLower().StartsWith("1."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano1Basico;
            }

            else if (descricaoAno.ToLower().StartsWith("2."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano2Basico;
            }

            else if (descricaoAno.ToLower().StartsWith("3."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano3Basico;
            }
            else if (descricaoAno.ToLower().StartsWith("4."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano4Basico;
            }
            else if (descricaoAno.ToLower().StartsWith("5."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano5Basico;
            }
            else if (descricaoAno.ToLower().StartsWith("6."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano6Basico;
            }
            else if (descricaoAno.ToLower().StartsWith("7."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano7Basico;
            }

            else if (descricaoAno.ToLower().StartsWith("8."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano8Basico;
            }

            else if (descricaoAno.ToLower().StartsWith("9."))
            {
                ano = (int)CandidaturasMunicipioSISO.Ano.Ano9Basico;
            }



            return ano;

        }
        /// <summary>
        /// Splits on single spaces and drops empty pieces, so runs of spaces collapse and leading
        /// or trailing spaces go: '  Ana   Silva ' becomes 'Ana Silva'.
        /// </summary>
        private String RemoveEspacosDuplicados(String frase)
        {
            return string.Join(" ", frase.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Builds a 'NNNN-NNN' postal code, putting zeros in place of missing or non-positive
        /// parts. cp4 is kept as given when it parses to a positive number, and cp3 is left-padded
        /// to three digits: ('4700', '12') gives '4700-012', and (null, 'x') gives '0000-000'.
        /// </summary>
        private String TrataCodigoPostal(String cp4, String cp3)
        {
            String result = "";

            if (cp4 != null)
            {
                int cp = 0;
                int.TryParse(cp4, out cp);
                result = cp > 0 ? cp4 : "0000";
            }
            else
                result = "0000";
            if (cp3 != null)
            {
                int cp = 0;
                int.TryParse(cp3.PadLeft(3, '0'), out cp);
                result = String.Concat(result, "-", cp > 0 ? cp3.PadLeft(3, '0') : "000");
            }
            else
                result = result + "-000";

            return result;
        }

    }

    /// <summary>
    /// Plain data holder for a pupil's key, process number, previous agrupamento and school codes,
    /// abono level, portal id and two status flags; it has no behaviour of its own.
    /// </summary>
    public class DadosMatriculaInovarAlunos
    {
        public int pkAluno { get; set; }
        public int processo { get; set; }
        public int codigoAgrupamentoAnterior { get; set; }
        public int codigoEscolaAnterior { get; set; }
        public int abonoFamilia { get; set; }
        public int idPortal { get; set; }


        public bool matriculadoAnoAnterior { get; set; }
        public bool reprovado { get; set; }

    }
}
