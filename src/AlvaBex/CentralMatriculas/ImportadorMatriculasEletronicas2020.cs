/*
 * Imports electronic enrolment applications from two files: an XML list, deserialised on
 * construction, and a semicolon-separated CSV whose rows are keyed by enrolment number.
 * FicheirosSincronizados must run first, since it splits the ids into those present in both files
 * and those present in only one. ProcessarDados then builds one CandidaturaMatricula per shared id
 * from the XML's personal data and placed school, plus the school year and course read from the
 * CSV, and MatriculasGeradas returns the results. Pupils already known locally are matched by NIF
 * and document, and get their current school from the XML or from last year's enrolment. Log
 * reports those pupils together with the ids left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Data;
using InovarMais.Core.Extensions;
using InovarMais.Core.Extensions.Collections;
using InovarDal.DALENSINOBASICO;
using InovarDal.DALMISI;
using AlvaBex.CentralCandidaturas;
using InovarDal.DALIDENT;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.FileIO;
using System.Text;


namespace AlvaBex.CentralMatriculas
{
    /// <summary>
    /// Holds the state shared by one import: the parsed files, the two id lists and the resulting
    /// candidaturas. The id lists are only ever appended to, so each instance serves one pass
    /// through FicheirosSincronizados and ProcessarDados.
    /// </summary>
    public class ImportadorMatriculasEletronicas2020 : IImportadorMatriculasEletronicas
    {
        /// <summary>
        /// Holds the CSV rows by enrolment number and is replaced in the constructor; a later row
        /// with the same number overwrites an earlier one.
        /// </summary>
        Dictionary<int, CSVData> CsvData = new Dictionary<int, CSVData>();

        /// <summary>
        /// Messages for the caller: the ids not imported and the pupils already registered, each
        /// group preceded by an empty line and a heading.
        /// </summary>
        public List<string> Log = new List<string>();
        /// <summary>
        /// School year of the import; it is stamped on every candidatura and, minus one, used to
        /// find the previous year's school.
        /// </summary>
        int anoL;
        
        /// <summary>
        /// Declared total taken from the XML, not a count of its entries.
        /// </summary>
        public int NrCandidaturasXML { get; set; }

        ProxyXML2020.ListaMatriculas XmlData;
        /// <summary>
        /// Ids found in both files; FicheirosSincronizados fills it and ProcessarDados reads it to
        /// choose which XML entries to build.
        /// </summary>
        List<int> idsAImportar;
        /// <summary>
        /// Ids found in only one file, plus those whose school year could not be worked out in
        /// ProcessarDados.
        /// </summary>
        List<int> idsNaoImportados;
        /// <summary>
        /// Result keyed by portal enrolment id; it is assigned only in ProcessarDados, so
        /// MatriculasGeradas needs that call first.
        /// </summary>
        Dictionary<int, CandidaturaMatricula> IdMatParaCandidatura;

        /// <summary>
        /// Year id applied to every vocational-course row instead of mapping the CSV year text.
        /// </summary>
        int _idAnoProfissional;

        public ImportadorMatriculasEletronicas2020(int anoLetivo, Stream ficheiroXML, Stream ficheiroCSV, int idAnoProfissional)
        {
            idsAImportar = new List<int>();
            idsNaoImportados = new List<int>();
            anoL = anoLetivo;
            _idAnoProfissional = idAnoProfissional;

            // The XML stream is read here in full, so any deserialisation error surfaces from the
            // constructor.
            var xmlSerializer = new XmlSerializer(typeof(ProxyXML2020.ListaMatriculas));
            XmlData = (ProxyXML2020.ListaMatriculas)xmlSerializer.Deserialize(ficheiroXML);
            NrCandidaturasXML = XmlData.TotalMatriculas;

            //PreencheDadosDoCSV
            CsvData = GetDataCSVFile(ficheiroCSV);
        }

        /// <summary>
        /// Reads the CSV header to locate eight named columns, then maps each data row to a CSVData
        /// keyed by enrolment number. If any column is absent the result is empty, which later
        /// makes FicheirosSincronizados return false.
        /// </summary>
        private Dictionary<int, CSVData> GetDataCSVFile(Stream ficheiroCSV)
        {
            var csvData = new Dictionary<int, CSVData>();
            int colNrMatricula = -1;
            int colAnoEscolariedade = -1;
            int colAnoEscolaAnterior = -1;
            int colPaisEstudanteMenor = -1;
            int colEEParentesco = -1;
            int colModalidadeEnsino = -1;
            int colCursoEnsino = -1;
            int colDataValidadeIdentAluno = -1;
            using (TextFieldParser csvReader = new TextFieldParser(ficheiroCSV))
            {
                // Semicolons split fields and quotes get no special treatment, so a value
                // containing ";" shifts every later column.
                csvReader.SetDelimiters(new string[] { ";" });
                csvReader.HasFieldsEnclosedInQuotes = false;

                //Read columns from CSV file 
                var cabecalho = csvReader.ReadFields();
                // Header names must match exactly, including case and accents; if a name repeats,
                // the last column with it wins.
                for (int i = 0; i < cabecalho.Length; i++)
                {
                    string coluna = cabecalho[i];
                    if (coluna == "NºMatricula")
                        colNrMatricula = i;
                    if (coluna == "EE.Parentesco")
                        colEEParentesco = i;
                    if (coluna == "Aluno.Pais Estudantes Menores")
                        colPaisEstudanteMenor = i;
                    if (coluna == "Aluno.Ano escolaridade")
                        colAnoEscolariedade = i;
                    if (coluna == "Escola ano anterior")
                        colAnoEscolaAnterior = i;
                    if (coluna == "Modalidade Ensino")
                        colModalidadeEnsino = i;
                    if (coluna == "Curso")
                        colCursoEnsino = i;
                    if (coluna == "Aluno.DataValidade")
                        colDataValidadeIdentAluno = i;
                }
                int[] indexCols = { colNrMatricula, colAnoEscolariedade, colAnoEscolaAnterior, colPaisEstudanteMenor, colEEParentesco, colModalidadeEnsino, colCursoEnsino, colDataValidadeIdentAluno };
                if (indexCols.Any(x => x < 0))
                    return csvData;

                int maxIndex = indexCols.Max();
                while (!csvReader.EndOfData)
                {
                    var csvLine = csvReader.ReadFields();
                    // Rows with fewer fields than the highest needed index are skipped silently
                    // instead of failing on an index.
                    if (csvLine.Length > maxIndex)
                    {
                        var nrMatriculaStr = csvLine[colNrMatricula];
                        if (String.IsNullOrWhiteSpace(nrMatriculaStr))
                            continue;
                        // A zero from the plain conversion triggers a second attempt on
                        // ExtractDigits of the text; a row that still gives zero is dropped.
                        var nrMatriculaInt = nrMatriculaStr.ToInt32();
                        if (nrMatriculaInt == 0)
                            nrMatriculaInt = nrMatriculaStr.ExtractDigits().ToString().ToInt32();

                        if (nrMatriculaInt == 0)
                            continue;

                        // Only "s" or "S" counts as true; any other text, including "sim", is
                        // false.
                        var paisMenoresBool = csvLine[colPaisEstudanteMenor].ToLower() == "s" ? true : false;
                        // The modality must equal "cursos profissionais" ignoring case; that flag
                        // later sends the row through the fixed vocational year.
                        var isProfissional = csvLine[colModalidadeEnsino].ToLower().Equals("cursos profissionais");

                        var CSVData = new CSVData(nrMatriculaInt, csvLine[colAnoEscolariedade], csvLine[colAnoEscolaAnterior], paisMenoresBool, csvLine[colEEParentesco], isProfissional, csvLine[colCursoEnsino], csvLine[colDataValidadeIdentAluno]);
                        // Assignment by indexer, so a repeated enrolment number keeps its last
                        // row.
                        csvData[nrMatriculaInt] = CSVData;
                    }
                }
            }

            return csvData;
        }

        /// <summary>
        /// Ids in both files go to idsAImportar, and ids in just one go to idsNaoImportados once
        /// each. For example, XML {1,2,3} and CSV {2,3,4} give 2 and 3 to import and 1 and 4 as not
        /// imported. Returns true when at least one id is shared.
        /// </summary>
        public bool FicheirosSincronizados()
        {
            var idsMatriculasXML = XmlData.Matricula.Select(m => m.IdMatricula);
            var idsMatriculasCSV = CsvData.Values.Select(a => a.IdMatricula).ToList();
            var idsEmComum = idsMatriculasXML.Intersect(idsMatriculasCSV);

            var idsAll = new List<int>();
            idsAll.AddRange(idsMatriculasXML);
            idsAll.AddRange(idsMatriculasCSV);
            var idsNaoEmComum = idsAll.Except(idsEmComum);

            idsNaoImportados.AddRange(idsNaoEmComum.Distinct());
            idsAImportar.AddRange(idsEmComum);

            return idsAImportar.Count > 0 ? true : false;
        }

        /// <summary>
        /// Each XML entry whose id is in idsAImportar is filled with pupil, guardian and
        /// placed-school data, then refined with the CSV year, course and document validity.
        /// Entries with no placed school stay in the result with no lines. Entries whose year maps
        /// to zero move to idsNaoImportados. Both log sections are written at the end.
        /// </summary>
        public void ProcessarDados()
        {
            IdMatParaCandidatura = new Dictionary<int, CandidaturaMatricula>();
            // Names of pupils who already exist locally; they are logged at the end as updated
            // candidaturas.
            var lstAgrupActualizado = new List<string>();
            var listaMatriculas = XmlData.Matricula.Where(x => x.IdMatricula.IsIn(idsAImportar)).ToList();
            foreach (var matXML in listaMatriculas)
            {
                CandidaturaMatricula matParaActualizar = null;

                // A non-zero result means the pupil is already registered, found by NIF and
                // document number; zero means a new pupil.
                int codAluno = MunicipioSISOService.TryToLoadAluno(matXML.Aluno.NumNif.ToString(), matXML.Aluno.NumDoc);
                
                int nrProcesso = 0;
                if (codAluno != 0)
                {
                    nrProcesso = MunicipioSISOService.RetornaNrProcesso(codAluno);
                    matParaActualizar = new CandidaturaMatricula();
                    matParaActualizar.PreLoad();

                    // The entry with Preferencia -1 supplies the current school. It is looked up
                    // first in Escolas_Misi and then among the private schools, where the single
                    // Codigo fills both agrupamento and school.
                    var info = matXML.Escola.FirstOrDefault(x => x.Preferencia == -1);
                    if (info != null)
                    {
                        var info2 = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, info.CodEscola);
                        if (!info2.IsNew)
                        {
                            matParaActualizar.CodAgrupamentoAtual = info2.Agrup_Id;
                            matParaActualizar.CodEscolaAtual = info2.Cod_Escola;
                        }
                        else
                        {
                            var infoP = new InovarDal.DALMISI.EscolasPrivado_Misi(InovarDal.DALMISI.EscolasPrivado_Misi.Columns.Codigo, info.CodEscola);
                            if (!infoP.IsNew)
                            {
                                matParaActualizar.CodAgrupamentoAtual = Convert.ToInt32(infoP.Codigo);
                                matParaActualizar.CodEscolaAtual = Convert.ToInt32(infoP.Codigo);
                            }
                        }
                    }
                    else
                    {
                        // Without that entry, the school comes from the pupil's enrolment in the
                        // previous school year; the helper always returns exactly one pair, (0, 0)
                        // when nothing is found.
                        var agrupPorNumAluno = RetornaAgrupamentoEscolaMISI(anoL - 1, codAluno);
                        matParaActualizar.CodAgrupamentoAtual = agrupPorNumAluno.First().Key;
                        matParaActualizar.CodEscolaAtual = agrupPorNumAluno.First().Value;
                    }

                }
                if (matParaActualizar == null)
                {
                    matParaActualizar = new CandidaturaMatricula();
                    matParaActualizar.PreLoad();
                }
                else {
                    // Logged only for pupils found locally, since only they reach this point with
                    // an object already built.
                    lstAgrupActualizado.Add(String.Format("NIF: {0} // Aluno: {1} ", matXML.Aluno.NumNif, RemoveEspacosDuplicados(matXML.Aluno.NomeProprio + " " + matXML.Aluno.Apelido)));
                }
                // A repeated id in the XML reuses the first object, so later entries overwrite its
                // fields and lines, and the object built above is dropped.
                if (IdMatParaCandidatura.ContainsKey(matXML.IdMatricula))
                    matParaActualizar = IdMatParaCandidatura[matXML.IdMatricula];
                else
                    IdMatParaCandidatura.Add(matXML.IdMatricula, matParaActualizar);

                matParaActualizar.PKAluno = codAluno;
                matParaActualizar.Processo = nrProcesso;
                matParaActualizar.NomeAluno = RemoveEspacosDuplicados(matXML.Aluno.NomeProprio + " " + matXML.Aluno.Apelido);
                matParaActualizar.CodigoPostalAluno = TrataCodigoPostal(matXML.Aluno.Cp4, matXML.Aluno.Cp3);
                matParaActualizar.LocalidadeAluno = matXML.Aluno.LocalPostal;
                matParaActualizar.MoradaAluno = matXML.Aluno.Morada;
                matParaActualizar.CEI = matXML.Aluno.Pei.ToBoolean();
                matParaActualizar.numeroDeIdentificacao = matXML.Aluno.NumNif.ToString();
                matParaActualizar.DataNascimentoAluno = Convert.ToDateTime(matXML.Aluno.DataNascimento);

                if (matXML.EncarregadoEducacao != null)
                {
                    matParaActualizar.NomeEncEduc = matXML.EncarregadoEducacao.NomeProprio + " " + matXML.EncarregadoEducacao.Apelido;
                    matParaActualizar.DocumentoIDEncEduc = matXML.EncarregadoEducacao.NumDoc;
                    // The guardian document type is translated to the local code: 8 becomes 5, 4
                    // becomes 1, 2 becomes 3, and any other value becomes 9.
                    if (matXML.EncarregadoEducacao.TipoDoc == 8)
                        matParaActualizar.TipoDocIDEncEduc = 5;
                    else if (matXML.EncarregadoEducacao.TipoDoc == 4)
                        matParaActualizar.TipoDocIDEncEduc = 1;
                    else if (matXML.EncarregadoEducacao.TipoDoc == 2)
                        matParaActualizar.TipoDocIDEncEduc = 3;
                    else
                        matParaActualizar.TipoDocIDEncEduc = 9;

                    matParaActualizar.MoaradaResidenciaEncEduc = matXML.EncarregadoEducacao.MoradaResidencia;
                    matParaActualizar.CodigoPostalResidenciaEncEduc = TrataCodigoPostal(matXML.EncarregadoEducacao.Cp4Residencia, matXML.EncarregadoEducacao.Cp3Residencia);
                    matParaActualizar.LocalidadeResidenciaEncEduc = matXML.EncarregadoEducacao.LocalPostalResidencia;
                }

                matParaActualizar.ImportadaDoPortal = true;
                matParaActualizar.AnoLetivo = anoL;
                matParaActualizar.idMatriculaDoPortal = matXML.IdMatricula;
                // Lines are cleared before the placed school is added, so a repeated id ends with
                // only one line.
                matParaActualizar.Linhas.Clear();
                // Only the school marked Colocado produces a line; with none, the candidatura
                // stays in the result without lines or CSV data.
                var escolaColocada = matXML.Escola.FirstOrDefault(e => e.Colocado == true);
                if (escolaColocada == null)
                    continue;

                CandidaturaEscolas linha = new CandidaturaEscolas();
                linha.Irmaos = escolaColocada.TemIrmaosAFrequentar.ToBoolean();
                linha.NomeEscola = escolaColocada.NomeEscola;
                linha.CodigoEscola = escolaColocada.CodEscola.ToInt32(0);
                // Agrupamento is filled only when the school code exists in Escolas_Misi;
                // otherwise it keeps the default of a new CandidaturaEscolas.
                var Esc = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, linha.CodigoEscola);
                if (!Esc.IsNew)
                    linha.Agrupamento = Esc.Agrup_Id;

                if (escolaColocada.FrequentaReligiaoEMoral.ToBoolean())
                    linha.Opcoes = "Educação Moral e Religiosa";

                matParaActualizar.Linhas.Add(linha);

                if (matXML.InformacaoAdicional != null) {
                    matParaActualizar.EscalaoAbonoFamilia = matXML.InformacaoAdicional.EscalaoAbonoFamilia;
                }

                IdMatParaCandidatura[matXML.IdMatricula] = matParaActualizar;

                //PreencheDadosDoCSV
                if (!CsvData.ContainsKey(matXML.IdMatricula))
                    continue;

                var _dadosCsv = CsvData[matXML.IdMatricula];
                // A non-blank previous-school field marks a renewal. It only matters for a blank
                // or PRESC year in RetornaAno, where it gives 2 instead of 1.
                var anoAnterior = _dadosCsv.DadosAnoAnterior.Trim() == "" ? false : true;

                matParaActualizar.PaisMenoresEEstudantes = _dadosCsv.PaisMenores;
                // Year text starting with "t" ends processing here: the candidatura keeps its
                // placed school but gets no year, course, parentesco or document validity.
                if (_dadosCsv.AnoEscolariedade.ToLower().StartsWith("t"))
                    continue;

                // For example, "5.º ano" on a non-vocational row gives 9; vocational rows always
                // get _idAnoProfissional, whatever the text says.
                int anoEscolariedade = RetornaAno(_dadosCsv.AnoEscolariedade,anoAnterior, _dadosCsv.IsProfissional);
                if (anoEscolariedade == 0)
                {
                    // An unrecognised year removes the candidatura from the result and lists the
                    // pupil in the not-imported log.
                    idsNaoImportados.Add(matXML.IdMatricula);
                    IdMatParaCandidatura.Remove(matXML.IdMatricula);
                    continue;
                }
                matParaActualizar.Linhas.ForEach(e => e.Ano = anoEscolariedade);
                // The description comes from the curricular-year list; if the id is absent there,
                // AnoDescricao is left unset.
                var oAno = MunicipioSISOService.AnosCurriculares().FirstOrDefault(x => x.Item1 == anoEscolariedade);
                if (oAno != null)
                    matParaActualizar.Linhas.ForEach(e => e.AnoDescricao = oAno.Item2);

                if (!_dadosCsv.IsProfissional)
                {
                    // For non-vocational rows outside years 14 to 16, the first course returned
                    // for that year is applied to every line; those three years get no course
                    // here.
                    if (!anoEscolariedade.IsIn(14, 15, 16))
                    {
                        var oCurso = MunicipioSISOService.CursosPorAno(anoEscolariedade)[0];
                        matParaActualizar.Linhas.ForEach(e => e.CodigoCurso = oCurso.Item1);
                        matParaActualizar.Linhas.ForEach(e => e.Curso = oCurso.Item2);
                    }
                }

                var parentescoXml = matXML.Aluno.TipoRelacaoEE;
                // The text passed is the XML's TipoRelacaoEE; when it is not recognised, the
                // candidatura keeps its current ParentescoEncEdu.
                matParaActualizar.ParentescoEncEdu = GetParentesco(matParaActualizar.ParentescoEncEdu, parentescoXml);
                matParaActualizar.NomeCurso = _dadosCsv.NomeCurso;


                matParaActualizar.DataValidadeDocIdentAluno = _dadosCsv.DataValidadeDocAluno;
            }

            // Runs after the loop so that ids rejected for their year are included.
            LogIdsNaoImportados();

            if (lstAgrupActualizado.Count > 0)
            {
                this.Log.Add("");
                this.Log.Add("Candidaturas que foram atualizadas.");
                this.Log.AddRange(lstAgrupActualizado);
            }
        }
        /// <summary>
        /// Maps relationship text to the numeric codes listed below by matching exact words or
        /// prefixes after trimming and lower-casing. Order matters: any text starting with "m"
        /// becomes 2, and any starting with "pr" becomes 9. Unmatched text falls back to valorXML.
        /// </summary>
        private int GetParentesco(int valorXML, string valorCSV)
        {
            //1-Pai; 2-Mãe; 3-Avô; 4-Avó; 5-Tio; 6-Tia; 7-Irmão; 8-Irmã; 9-Próprio; 10-Tutor; 11-Outro;
            if (String.IsNullOrEmpty(valorCSV))
                valorCSV = "";
            // Null is treated like empty text, which matches nothing and ends at the fallback.
            string parentesco = valorCSV.Trim().ToLower();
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
                //quando csv está codificado em ANSI
                var bytes = Encoding.Default.GetBytes(valorCSV); //to ANSI bytes
                // The raw text's bytes in the system default code page are decoded as UTF-8, and
                // only the four accented values are tried again.
                var parentesco2 = Encoding.UTF8.GetString(bytes); //to UTF8 string
                var parentesco3 = parentesco2.Trim().ToLower();
                if (parentesco3 == "avô") return 3;
                else if (parentesco3 == "avó") return 4;
                else if (parentesco3 == "irmão") return 7;
                else if (parentesco3 == "irmã") return 8;
                else
                {
                    //o que vem no ficheiro XML
                    return valorXML;
                }
            }

        }
        /// <summary>
        /// Writes one log line per XML entry whose id is in idsNaoImportados. This covers both ids
        /// missing from one file and ids with no detected year, all under one heading. Ids present
        /// only in the CSV have no XML entry, so they are not listed.
        /// </summary>
        private void LogIdsNaoImportados()
        {
            if (!idsNaoImportados.Any())
                return;

            Log.Add("");
            Log.Add("Candidaturas que não foram importadas porque não foi possível detectar o ano da matricula.");

            var listaMatriculas = XmlData.Matricula.Where(x => x.IdMatricula.IsIn(idsNaoImportados)).ToList();
            foreach (var m in listaMatriculas)
            {
                var nomeAluno = RemoveEspacosDuplicados(m.Aluno.NomeProprio + " " + m.Aluno.Apelido);
                Log.Add(String.Format("NIF: {0} // Aluno: {1} ", m.Aluno.NumNif, nomeAluno));
            }
        }
        /// <summary>
        /// Valid only after ProcessarDados, which builds the dictionary.
        /// </summary>
        public List<CandidaturaMatricula> MatriculasGeradas()
        {
            return IdMatParaCandidatura.Values.ToList();
        }
        /// <summary>
        /// Finds the pupil's school in a given year through the first Turma of an enrolment whose
        /// situation is not 3, then maps it to the Escolas_Misi agrupamento and code. Returns a
        /// single pair {Agrup_Id: Cod_Escola}, or {0: 0} when any step finds nothing.
        /// </summary>
        public Dictionary<Int32, Int32> RetornaAgrupamentoEscolaMISI(int anoLetivo, int pkAluno)
        {
            var queryTurmaEscola = InovarDal.DALENSINOBASICO.DB.Select(Turma.Columns.Fk_Escola)
                .From(Matricula.Schema)
                .InnerJoin(Turma.Pk_TurmaColumn, Matricula.Fk_TurmaColumn)
                .Where(Turma.Columns.AnoLectivo).IsEqualTo(anoLetivo)
                .And(Matricula.Columns.Fk_Aluno).IsEqualTo(pkAluno)
                .And(Matricula.Columns.Fk_SituacaoDaMatricula).IsNotEqualTo(3)
                .ExecuteDataSet().Tables[0];

            int CodigoEscolaRowSet = 0;
            // With no rows, the lookup below uses 0; if that yields a new object, (0, 0) is
            // returned.
            if (queryTurmaEscola.Rows.Count > 0)
                CodigoEscolaRowSet = Convert.ToInt32(queryTurmaEscola.Rows[0][0]);

            var Escola = new EscolasAgrupamento(CodigoEscolaRowSet);
            if (!Escola.IsNew)
            {
                var EscolaMISI = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, Escola.CodigoEscolaMISI);
                if (!EscolaMISI.IsNew)
                {
                    var d = new Dictionary<Int32, Int32>();
                    d.Add(EscolaMISI.Agrup_Id, EscolaMISI.Cod_Escola);
                    return d;
                }
            }
            var noAgrup = new Dictionary<Int32, Int32>();
            noAgrup.Add(0, 0);
            return noAgrup;
        }

        /// <summary>
        /// Converts the CSV year text into a TipoInscricao code from 1 to 16, or 0 when nothing
        /// matches. Vocational rows return the configured year without reading the text.
        /// </summary>
        private int RetornaAno(string descricaoAno, bool renovacao, bool isProfissional)
        {
            if (isProfissional)
                return _idAnoProfissional;
            
            //Construir segundo o XSD XX-2020_inscricoes_matriculas_v12
            //<xs:element name="TipoInscricao">
            //<xs:simpleType>
            //<xs:restriction base="xs:int">
            //<xs:minInclusive value="1" /><!-- pré-escolar que está a entrar no mês de setembro-->
            //<xs:maxInclusive value="16" /><!-- 12 ano -->

            int TipoInscricao = 0;
            int descricaoInt = 0;
            // A plain number from 1 to 12 maps to that number plus 4, so "7" gives 11. The chain
            // below leaves it unchanged, since bare digits match none of its tests.
            int.TryParse(descricaoAno, out descricaoInt);
            if (descricaoInt > 0)
            {
                if (descricaoInt == 1)
                    TipoInscricao = 5;
                if (descricaoInt == 2)
                    TipoInscricao = 6;
                if (descricaoInt == 3)
                    TipoInscricao = 7;
                if (descricaoInt == 4)
                    TipoInscricao = 8;
                if (descricaoInt == 5)
                    TipoInscricao = 9;
                if (descricaoInt == 6)
                    TipoInscricao = 10;
                if (descricaoInt == 7)
                    TipoInscricao = 11;
                if (descricaoInt == 8)
                    TipoInscricao = 12;
                if (descricaoInt == 9)
                    TipoInscricao = 13;
                if (descricaoInt == 10)
                    TipoInscricao = 14;
                if (descricaoInt == 11)
                    TipoInscricao = 15;
                if (descricaoInt == 12)
                    TipoInscricao = 16;
            }


            // Blank or PRESC text gives 1, or 2 when renovacao is true.
            if ((string.IsNullOrWhiteSpace(descricaoAno) || descricaoAno.ToUpper() == "PRESC") && renovacao == false)
            {
                TipoInscricao = 1;
            }
            else if ((string.IsNullOrWhiteSpace(descricaoAno) || descricaoAno.ToUpper() == "PRESC") && renovacao == true)
            {
                TipoInscricao = 2;
            }
            else if (descricaoAno.ToLower() == "1.º ano")
            {
                TipoInscricao = 5;
            }
            else if (descricaoAno.ToLower() == "2.º ano")
            {
                TipoInscricao = 6;
            }
            else if (descricaoAno.ToLower() == "3.º ano")
            {
                TipoInscricao = 7;
            }
            else if (descricaoAno.ToLower() == "4.º ano")
            {
                TipoInscricao = 8;
            }
            else if (descricaoAno.ToLower() == "5.º ano")
            {
                TipoInscricao = 9;
            }
            else if (descricaoAno.ToLower() == "6.º ano")
            {
                TipoInscricao = 10;
            }
            else if (descricaoAno.ToLower() == "7.º ano")
            {
                TipoInscricao = 11;
            }
            else if (descricaoAno.ToLower() == "8.º ano")
            {
                TipoInscricao = 12;
            }
            else if (descricaoAno.ToLower() == "9.º ano")
            {
                TipoInscricao = 13;
            }
            else if (descricaoAno.ToLower() == "10.º ano")
            {
                TipoInscricao = 14;
            }
            else if (descricaoAno.ToLower() == "11.º ano")
            {
                TipoInscricao = 15;
            }
            else if (descricaoAno.ToLower() == "12.º ano")
            {
                TipoInscricao = 16;
            }
            else if (descricaoAno.ToLower().StartsWith("1."))
            {
                TipoInscricao = 5;
            }
            else if (descricaoAno.ToLower().StartsWith("2."))
            {
                TipoInscricao = 6;
            }
            else if (descricaoAno.ToLower().StartsWith("3."))
            {
                TipoInscricao = 7;
            }
            else if (descricaoAno.ToLower().StartsWith("4."))
            {
                TipoInscricao = 8;
            }
            else if (descricaoAno.ToLower().StartsWith("5."))
            {
                TipoInscricao = 9;
            }
            else if (descricaoAno.ToLower().StartsWith("6."))
            {
                TipoInscricao = 10;
            }
            else if (descricaoAno.ToLower().StartsWith("7."))
            {
                TipoInscricao = 11;
            }
            else if (descricaoAno.ToLower().StartsWith("8."))
            {
                TipoInscricao = 12;
            }
            else if (descricaoAno.ToLower().StartsWith("9."))
            {
                TipoInscricao = 13;
            }
            return TipoInscricao;
        }

        /// <summary>
        /// Splits on single spaces and drops empty pieces, so "Ana  Maria " becomes "Ana Maria";
        /// tabs are not collapsed.
        /// </summary>
        private string RemoveEspacosDuplicados(string frase)
        {
            return string.Join(" ", frase.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Builds a postcode as cp4 + "-" + cp3. A missing or non-positive cp4 gives "0000", while
        /// a positive one is kept as given, unpadded. cp3 is padded to three digits, so "4700" and
        /// "12" give "4700-012", and a missing or zero cp3 gives "000".
        /// </summary>
        private string TrataCodigoPostal(string cp4, string cp3)
        {

            string ret = "";
            if (cp4 != null)
            {
                int x = 0;
                int.TryParse(cp4, out x);
                ret = x > 0 ? cp4 : "0000";
            }
            else
                ret = "0000";

            if (cp3 != null)
            {
                int x = 0;
                int.TryParse(cp3.PadLeft(3,'0'), out x);
                ret = ret + "-" + (x > 0 ? cp3.PadLeft(3, '0') : "000");
            }
            else
                ret += "-000";

            return ret;

        }

        /// <summary>
        /// One CSV row's values as read; the text fields keep their original form, and only the two
        /// flags are derived.
        /// </summary>
        class CSVData
        {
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

            public int IdMatricula { get; set; }
            public string AnoEscolariedade { get; set; }
            public string DadosAnoAnterior { get; set; }
            public bool PaisMenores { get; set; }
            public string ParentescoEE { get; set; }
            public bool IsProfissional { get; set; }
            public string NomeCurso { get; set; }
            public string DataValidadeDocAluno { get; set; }
        }
    }
}
