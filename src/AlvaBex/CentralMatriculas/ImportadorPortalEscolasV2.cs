/*
 * Turns a school-portal export, made of an XML file and a matching CSV file, into enrolment
 * applications: one CandidaturaCab header per portal enrolment, with one CandidaturaLinha per
 * chosen school. The constructor reads both files into memory. Callers can then check
 * FicheirosSincronizados before running ProcessarDados. ProcessarDados loads the school catalogues
 * and the students' enrolments for the school year from the databases and builds headers from the
 * XML. It then completes those headers from the CSV: curricular year, family allowance and
 * courses. Headers whose year differs from the requested one are dropped. The surviving headers
 * are read with CandidaturasGeradas.
 */
using InovarDal.DALENSINOBASICO;
using InovarDal.DALIDENT;
using InovarDal.DALMISI;
using InovarMais.Core;
using InovarMais.Core.Extensions.Collections;
using InovarMais.Core.Extensions.Data;
using InovarMais.Core.Shared;
using AlvaBex.CentralCandidaturas;
using Microsoft.VisualBasic.FileIO;
using ServiceStack;
using SubSonic;
using Constraint = SubSonic.Constraint;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using ListaMatriculas = qualavex.Dal.ListaMatriculas;
using Matricula = qualavex.Dal.Matricula;

namespace AlvaBex.CentralMatriculas
{
    public class ImportadorPortalEscolasV2
    {
        /// <summary>
        /// School year given to the constructor. It filters the database enrolments
        /// (Turma.AnoLectivo) and is stamped on every header and line built.
        /// </summary>
        private int anoL;
        /// <summary>
        /// Municipality code copied onto every header and passed to RetornaProvenienciaV2.
        /// </summary>
        private int idMunicipio;
        /// <summary>
        /// Copied onto every header as CodigoAgrupamentoMISIEnvio.
        /// </summary>
        private int CodigoEnvioMisi;
        /// <summary>
        /// Deserialised portal XML, set once in the constructor. Every later method reads its
        /// Matricula list, and the constructor's school-code remaps are applied to it in place.
        /// </summary>
        private ListaMatriculas XmlData;
        /// <summary>
        /// CSV data rows without the header line. Columns are read by fixed position: column 0 must
        /// hold the portal enrolment id as integer text and column 1 the year description.
        /// </summary>
        private List<string[]> CsvData;
        /// <summary>
        /// Internal curricular year being imported. In the CSV pass, applications whose row maps to
        /// a different year through RetornaAno are removed. Values of 14 and above switch course
        /// handling to the CSV course columns.
        /// </summary>
        private int AnoCurricular;
        // KEY é o id da matricula do portal.
        private Dictionary<int, CandidaturaCab> IdMatParaCandidatura;
        /// <summary>
        /// Holds TotalMatriculas as declared in the XML file, not a count of the parsed Matricula
        /// list.
        /// </summary>
        private int nrCandidaturasXML = 0;

        public int NrCandidaturasXML
        {
            get { return nrCandidaturasXML; }
            set { nrCandidaturasXML = value; }
        }

        public List<string> Log = new List<string>();

        /// <summary>
        /// Deserialising throws InvalidOperationException when the XML stream does not match
        /// ListaMatriculas. Both streams are read to the end here, so the other methods never touch
        /// them.
        /// </summary>
        public ImportadorPortalEscolasV2(int anoLetivo, int codigoMunicipio, int codigoEnvioMisi, Stream ficheiroXML,
                                         Stream ficheiroCSV, int anoCurricular)
        {
            AnoCurricular = anoCurricular;
            anoL = anoLetivo;
            idMunicipio = codigoMunicipio;
            CodigoEnvioMisi = codigoEnvioMisi;

            var serializer = new XmlSerializer(typeof (ListaMatriculas));
            XmlData = (ListaMatriculas) serializer.Deserialize(ficheiroXML);
            NrCandidaturasXML = XmlData.TotalMatriculas;

            // Every school entry whose name equals this exact string, at any preference, is given
            // one fixed code. Later agrupamento and catalogue lookups therefore only ever see that
            // code.
            var EscolasCM = XmlData.Matricula.SelectMany(m => m.Escola).Where(e => e.NomeEscola == "Escola Salesianos de Fenletec").ToList();
            EscolasCM.ForEach(x => x.CodEscola = 1105158);

            // School entries carrying this code are moved to the same target code as above. After
            // both remaps the two groups look the same to all later processing.
            var EscolasPinhal = XmlData.Matricula.SelectMany(m => m.Escola).Where(e => e.CodEscola == 802848).ToList();
            EscolasPinhal.ForEach(x => x.CodEscola = 1105158);

            CsvData = new List<string[]>();
            // Fields are split on ';' only. Quotes are not special, so a quote character stays in
            // the field text and a semicolon inside a value always starts a new field.
            var textFieldParser = new TextFieldParser(ficheiroCSV) {Delimiters = new[] {";"}};
            bool header = true;
            textFieldParser.HasFieldsEnclosedInQuotes = false;
            // ReadFields returns null at the end of input, which ends the loop. The first record
            // read is treated as the header and dropped, so a file with only a header leaves
            // CsvData empty.
            while (true)
            {
                var fields = textFieldParser.ReadFields();
                if (fields == null) { break; }
                if (!header) { CsvData.Add(fields); }
                header = false;
            }
        }

        /// <summary>
        /// True when every distinct XML enrolment id appears in column 0 of some CSV row; extra CSV
        /// rows are allowed. Example: XML ids {1,2} with CSV ids {1,2,3} gives an intersection of 2
        /// equal to 2, so true; XML ids {1,2,4} gives 2 against 3, so false. An empty XML gives 0
        /// == 0, so true. A non-integer column 0 makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public bool FicheirosSincronizados()
        {
            var listaXML = XmlData.Matricula.Select(m => m.IdMatricula).Distinct();
            var listaCSV = CsvData.Select(a => Convert.ToInt32(a[0])).Distinct();
            var intersecion = listaXML.Intersect(listaCSV);
            return intersecion.Count() == (listaXML.Count());
        }
        /// <summary>
        /// Returns the raw, unmapped year descriptions from column 1, without duplicates and in
        /// first-appearance order, joined by commas, e.g. "10.º ano,11.º ano".
        /// </summary>
        public string AnosQueVaiImportar()
        {
            var anoDesc = CsvData.Select(a => a[1]).Distinct();
            return string.Join(",", anoDesc);
        }
        /// <summary>
        /// Ids come in XML order and repeated ids are kept.
        /// </summary>
        public List<int> GetListaIdMatricula()
        {
            return XmlData.Matricula.Select(x => x.IdMatricula).ToList();
        }
        /// <summary>
        /// idsMatriculaComHashes maps a portal enrolment id to a hash stored earlier. An enrolment
        /// whose newly computed hash equals its stored hash is skipped completely and never appears
        /// in CandidaturasGeradas. The XML pass builds the headers and their lines. The CSV pass
        /// then fixes the year, the allowance and the courses, or removes the header. Each call
        /// rebuilds IdMatParaCandidatura from scratch.
        /// </summary>
        public void ProcessarDados(Dictionary<int, string> idsMatriculaComHashes)
        {
            // Table of public school code to municipality code. It is used only when the
            // agrupamento of a chosen school yields municipality 0.
            DataTable dtCodMunicipio = RetornaMunicipio();
            // Both school catalogues are loaded once per call. They are reused for every enrolment
            // and also passed to GetMatriculaInfoIfExists.
            var escolasPublicas =
                InovarDal.DALMISI.DB.Select()
                .From(Escolas_Misi.Schema)
                .ExecuteAsCollection<Escolas_MisiCollection>()
                .ToList();
            var escolasPrivadas =
                InovarDal.DALMISI.DB.Select()
                .From(EscolasPrivado_Misi.Schema)
                .ExecuteAsCollection<EscolasPrivado_MisiCollection>()
                .ToList();
      
            // School codes of the agrupamento, as strings. The filter below compares each portal
            // school code converted to text against this list.
            var escolaDoAgrupamento =
                InovarDal.DALIDENT.DB.Select()
                .From(EscolasAgrupamento.Schema)
                .ExecuteAsCollection<EscolasAgrupamentoCollection>()
                .Select(x => x.CodigoEscolaMISI)
                .ToList();

            IdMatParaCandidatura = new Dictionary<int, CandidaturaCab>(); // KEY é o id da matricula do portal.
            List<string> logHashInalterado = new List<string>();
            // Holds one entry per XML enrolment, matched by idPortal, with the student, previous
            // school and allowance data resolved from the database.
            List<DadosMatriculaInovarAlunos> listaEstudanteMatriculaAno = GetMatriculaInfoIfExists(escolasPublicas, escolasPrivadas);
            foreach (var varMatricula in XmlData.Matricula)
            {
                // The CSV row is found by comparing column 0 as text with the id, so "007" would
                // not match id 7. When no row matches, linhaCsv is null and string.Join throws
                // ArgumentNullException, so every XML enrolment needs a row with that exact text.
                string[] linhaCsv = CsvData.FirstOrDefault(x => x[0] == varMatricula.IdMatricula.ToString());
                // The hash covers the XML enrolment serialised to JSON plus its CSV fields joined
                // with "||". A change in either file therefore changes the hash and the enrolment
                // is processed again.
                var str = varMatricula.ToJson<Matricula>() + string.Join("||", linhaCsv);
                string hash;
                using (MD5 md5Hash = MD5.Create())
                {
                    // The 16-byte MD5 digest is turned into a Guid and formatted with ToString,
                    // giving 36 characters with dashes. Guid byte ordering means this text is not
                    // the plain hex of the digest, so stored hashes only match hashes built the
                    // same way.
                    hash = new Guid(md5Hash.ComputeHash(Encoding.Default.GetBytes(str))).ToString();
                }
                
                // CASO O CSV E o XML FOREM OS MESMOS E EXISTIR NA BD, tal não é processado
                if (idsMatriculaComHashes.ContainsKey(varMatricula.IdMatricula) && idsMatriculaComHashes[varMatricula.IdMatricula] == hash)
                {
                    continue;
                }
                
                // Só vai criar se existir em algum lugar o NUMERO DE ESCOLA do agrupamento
                if (!varMatricula.Escola.Any(e => escolaDoAgrupamento.Contains(e.CodEscola.ToString())))
                {
                    continue;
                }

                // A fresh header gets the send code and the hash. If the same portal id already
                // produced a header earlier in this loop, that first header is used instead and
                // keeps its own hash and send code. Its fields are then overwritten with this
                // enrolment's data.
                CandidaturaCab varCandidaturaCabeca = new CandidaturaCab();
                varCandidaturaCabeca.CodigoAgrupamentoMISIEnvio = CodigoEnvioMisi;
                varCandidaturaCabeca.CandidaturaHash = hash;
                var infoAluno = listaEstudanteMatriculaAno.FirstOrDefault(x => x.idPortal == varMatricula.IdMatricula);
                if (IdMatParaCandidatura.ContainsKey(varMatricula.IdMatricula))
                    varCandidaturaCabeca = IdMatParaCandidatura[varMatricula.IdMatricula];
                else
                    IdMatParaCandidatura.Add(varMatricula.IdMatricula, varCandidaturaCabeca);

                // Data carried from the student's enrolment in the database. pkAluno and processo
                // stay 0 when the student was not resolved, and the previous-school codes may come
                // from the portal instead (see GetMatriculaInfoIfExists).
                varCandidaturaCabeca.Processo = infoAluno.processo;
                varCandidaturaCabeca.PkAluno = infoAluno.pkAluno;
                varCandidaturaCabeca.Repetente = infoAluno.reprovado;
                varCandidaturaCabeca.CodigoAgrupamentoAnoAnterior = infoAluno.codigoAgrupamentoAnterior;
                varCandidaturaCabeca.CodigoEscolaAnoAnterior = infoAluno.codigoEscolaAnterior;
                varCandidaturaCabeca.EscalaoAbonoFamilia = infoAluno.abonoFamilia;
                // Only the first character of the XML allowance value is parsed. Example: "3 -
                // ..." gives 3, which replaces the database value. A non-digit first character, or
                // "0", leaves the database value in place.
                int EscalaoAbonoFamiliaXMLRenovacao = 0;
                if (!string.IsNullOrEmpty(varMatricula.InformacaoAdicional.EscalaoAbonoFamilia))
                    Int32.TryParse(varMatricula.InformacaoAdicional.EscalaoAbonoFamilia.Substring(0, 1), out EscalaoAbonoFamiliaXMLRenovacao);
                if (EscalaoAbonoFamiliaXMLRenovacao != 0)
                    varCandidaturaCabeca.EscalaoAbonoFamilia = EscalaoAbonoFamiliaXMLRenovacao;
                // First name and surname are joined and runs of spaces are collapsed, so "Ana " +
                // " Silva" becomes "Ana Silva".
                varCandidaturaCabeca.NomeAluno = RemoveEspacosDuplicados(varMatricula.Aluno.NomeProprio + " " + varMatricula.Aluno.Apelido);
                varCandidaturaCabeca.Apelido = varMatricula.Aluno.Apelido;
                // TrataCodigoPostal always returns a value of the form cp4 + "-" + three digits,
                // with zeros standing in for missing or non-numeric parts.
                varCandidaturaCabeca.CodigoPostalAluno = TrataCodigoPostal(varMatricula.Aluno.Cp4, varMatricula.Aluno.Cp3);
                varCandidaturaCabeca.LocalidadeAluno = varMatricula.Aluno.LocalPostal;
                varCandidaturaCabeca.MoaradaAluno = varMatricula.Aluno.Morada;
                varCandidaturaCabeca.CodigoMunicipio = idMunicipio;
                // The address is built in steps: "Rua X" plus a door number gives "Rua X Nº 12",
                // and plus a floor it gives "Rua X Nº 12, 3 Esq". Each part is added only when it
                // is not blank.
                if (!String.IsNullOrWhiteSpace(varMatricula.Aluno.NumPorta))
                    varCandidaturaCabeca.MoaradaAluno = varCandidaturaCabeca.MoaradaAluno + " Nº " + varMatricula.Aluno.NumPorta;
                if (!String.IsNullOrWhiteSpace(varMatricula.Aluno.AndarLado))
                    varCandidaturaCabeca.MoaradaAluno = varCandidaturaCabeca.MoaradaAluno + ", " + varMatricula.Aluno.AndarLado;
                varCandidaturaCabeca.NumeroDeIdentificacao = varMatricula.Aluno.NumNif.ToString();
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read.
                varCandidaturaCabeca.DataNascimento = Convert.ToDateTime(varMatricula.Aluno.DataNascimento);
                varCandidaturaCabeca.NEEDeclarado = Convert.ToBoolean(varMatricula.InformacaoAdicional.NecessEducativasEspeciais);
                if (varMatricula.Mae != null)
                {
                    varCandidaturaCabeca.MaeNome = varMatricula.Mae.NomeProprio;
                    varCandidaturaCabeca.MaeApelido = varMatricula.Mae.Apelido;
                }
                if (varMatricula.Pai != null)
                {
                    varCandidaturaCabeca.PaiNome = varMatricula.Pai.NomeProprio;
                    varCandidaturaCabeca.PaiApelido = varMatricula.Pai.Apelido;
                }
                varCandidaturaCabeca.NomeEncEduc = varMatricula.EncarregadoEducacao.NomeProprio + " " + varMatricula.EncarregadoEducacao.Apelido;
                varCandidaturaCabeca.DocumentoIDEncEduc = varMatricula.EncarregadoEducacao.NumDoc;
                varCandidaturaCabeca.EmailEncEduc = varMatricula.EncarregadoEducacao.Email;
                // Portal document-type codes are mapped to internal codes. Any portal code not
                // listed here becomes 9.
                if (varMatricula.EncarregadoEducacao.TipoDoc == 8) // CC
                    varCandidaturaCabeca.TipoDocIDEncEduc = 5;
                else if (varMatricula.EncarregadoEducacao.TipoDoc == 4) // BI
                    varCandidaturaCabeca.TipoDocIDEncEduc = 1;
                else if (varMatricula.EncarregadoEducacao.TipoDoc == 2) //Passaporte
                    varCandidaturaCabeca.TipoDocIDEncEduc = 3;
                else
                    varCandidaturaCabeca.TipoDocIDEncEduc = 9;
                // Residence and work addresses are built the same way as the student's, and each
                // gets its own postal code through TrataCodigoPostal.
                varCandidaturaCabeca.MoaradaResidenciaEncEduc = varMatricula.EncarregadoEducacao.MoradaResidencia;
                if (!String.IsNullOrWhiteSpace(varMatricula.EncarregadoEducacao.NumPortaResidencia))
                    varCandidaturaCabeca.MoaradaResidenciaEncEduc = varCandidaturaCabeca.MoaradaResidenciaEncEduc + " Nº " + varMatricula.EncarregadoEducacao.NumPortaResidencia;
                if (!String.IsNullOrWhiteSpace(varMatricula.EncarregadoEducacao.AndarLadoResidencia))
                    varCandidaturaCabeca.MoaradaResidenciaEncEduc = varCandidaturaCabeca.MoaradaResidenciaEncEduc + ", " + varMatricula.EncarregadoEducacao.AndarLadoResidencia;
                varCandidaturaCabeca.CodigoPostalResidenciaEncEduc = TrataCodigoPostal(varMatricula.EncarregadoEducacao.Cp4Residencia, varMatricula.EncarregadoEducacao.Cp3Residencia);
                varCandidaturaCabeca.LocalidadeResidenciaEncEduc = varMatricula.EncarregadoEducacao.LocalPostalResidencia;
                varCandidaturaCabeca.MoaradaTrabalhoEncEduc = varMatricula.EncarregadoEducacao.MoradaTrabalho;
                if (!String.IsNullOrWhiteSpace(varMatricula.EncarregadoEducacao.NumPortaTrabalho))
                    varCandidaturaCabeca.MoaradaTrabalhoEncEduc = varCandidaturaCabeca.MoaradaTrabalhoEncEduc + " Nº " + varMatricula.EncarregadoEducacao.NumPortaTrabalho;
                if (!String.IsNullOrWhiteSpace(varMatricula.EncarregadoEducacao.AndarLadoTrabalho))
                    varCandidaturaCabeca.MoaradaTrabalhoEncEduc = varCandidaturaCabeca.MoaradaTrabalhoEncEduc + ", " + varMatricula.EncarregadoEducacao.AndarLadoTrabalho;
                varCandidaturaCabeca.CodigoPostalTrabalhoEncEduc = TrataCodigoPostal(varMatricula.EncarregadoEducacao.Cp4Trabalho, varMatricula.EncarregadoEducacao.Cp3Trabalho);
                varCandidaturaCabeca.LocalidadeTrabalhoEncEduc = varMatricula.EncarregadoEducacao.LocalPostalTrabalho;

                // The address comparison runs only when Parentesco is neither 1 nor 2; for those
                // two values EncarregadoDelegadoNaoResidente keeps whatever the header already
                // had. All spaces are removed before comparing, so "Rua A 1" and "RuaA1" count as
                // identical.
                if (!varMatricula.EncarregadoEducacao.Parentesco.IsIn(1, 2))
                {
                    string EncarregadoEducacaoMoradaFinal = varCandidaturaCabeca.MoaradaResidenciaEncEduc.Trim().Replace(" ", "");
                    string MoradaAlunoFinal = varCandidaturaCabeca.MoaradaAluno.Trim().Replace(" ", "");
                    double levenshteinDistance = TextSimilarity.LevenshteinDistance(EncarregadoEducacaoMoradaFinal, MoradaAlunoFinal);
                    bool encarregadoResidente = levenshteinDistance < 0.75;
                    varCandidaturaCabeca.EncarregadoDelegadoNaoResidente = encarregadoResidente;
                }

                varCandidaturaCabeca.ImportadaDoPortal = true;

                varCandidaturaCabeca.AnoLetivo = anoL;
                varCandidaturaCabeca.IdMatriculaDoPortal = varMatricula.IdMatricula.ToString();
                // Proveniencia is worked out from the previous-year school code found above,
                // checked against both catalogues and this municipality.
                varCandidaturaCabeca.Proveniencia = MunicipioSISOService.RetornaProvenienciaV2(escolasPublicas, escolasPrivadas, idMunicipio, varCandidaturaCabeca.CodigoEscolaAnoAnterior);

                // OPCOES ESCOLA
                var preferenciasOpcoesEscola = varMatricula.Escola.Where(x => x.Preferencia > 0).Select(c => c.Preferencia).ToList();
                // These course values stay 0 and false. For secondary years the CSV pass replaces
                // them on every line whose preference has a CSV course block.
                int varMatCodCurso = 0;
                // Modality change and course change are joined as "modality - course". This text
                // is used as the provisional course name for years 14 and above.
                string mudancaMod = varMatricula.InformacaoAdicional.MudancaModalidade + " - " + varMatricula.InformacaoAdicional.MudancaCurso;
                bool varMatCursoProfissional = false;
                var disciplinasDesejadas = new List<string>();
                // One disciplines list is built per enrolment and copied into every line: the
                // foreign language, moral and religious education when attended, and the
                // semicolon-separated Disciplinas entries.
                if (!String.IsNullOrWhiteSpace(varMatricula.InformacaoAdicional.LinguaEstrangeira))
                    disciplinasDesejadas.Add(varMatricula.InformacaoAdicional.LinguaEstrangeira);
                if (Convert.ToBoolean(varMatricula.InformacaoAdicional.FrequentaReligiaoEMoral))
                    disciplinasDesejadas.Add("Educação Moral e Religiosa");
                if (varMatricula.InformacaoAdicional.Disciplinas != null)
                    disciplinasDesejadas.AddRange(varMatricula.InformacaoAdicional.Disciplinas.Split(';'));
                foreach (var preferencia in preferenciasOpcoesEscola)
                {
                    // PARA TODAS AS PREFERENCIAS EXISTENTES NA MATRICULA DO PORTAL
                    MatriculaEscola varMatriculaE = varMatricula.Escola.FirstOrDefault(e => e.Preferencia == preferencia);
                    if (varMatriculaE == null) // CASO NAO HAJA PREFERENCIA CRIADA, É IGNORADO
                        continue;
                    // An existing line with the same preference order is reused. This is how a
                    // repeated portal id updates the lines of its first header instead of adding
                    // new ones.
                    CandidaturaLinha oEscola = varCandidaturaCabeca.LinhasCandidatura.FirstOrDefault(e => e.OrdemPreferencia == preferencia);
                    bool linhaNova = oEscola == null;
                    if (linhaNova)
                        oEscola = new CandidaturaLinha();
                    oEscola.NumeroDeIdentificacao = varCandidaturaCabeca.NumeroDeIdentificacao;
                    oEscola.TemIrmaosNaEscola = Convert.ToBoolean(varMatriculaE.TemIrmaosAFrequentar);
                    oEscola.NomeEscola = varMatriculaE.NomeEscola;
                    oEscola.CodigoEscola = varMatriculaE.CodEscola;
                    oEscola.AnoLetivo = anoL;
                    oEscola.Validada = false;
                    oEscola.OrdemPreferencia = preferencia;
                    // CRIA O AGRUPAMENTO A PARTIR DA ESCOLA
                    Escolas_Misi oEscolaM = escolasPublicas.Find(x => x.Cod_Escola == oEscola.CodigoEscola);
                    // An unsaved Escolas_Misi instance, which reports IsNew, marks "not found", so
                    // the private catalogue is searched next.
                    if (oEscolaM == null)
                        oEscolaM = new Escolas_Misi();

                    if (!oEscolaM.IsNew)
                    {
                        // USA PRIMEIRO A LISTA DOS AGRUPAMENTOS. CASO NEGATIVO, USA A EXISTENTE NO PORTAL
                        int codigoAM = oEscolaM.Agrup_Id == 0 ? oEscolaM.Cod_Escola : oEscolaM.Agrup_Id;
                        oEscola.CodigoAgrupamento = codigoAM;
                    }
                    else
                    {
                        // Caso não encontre o código do Agrupamento irá procurar nas escolas privadas.
                        EscolasPrivado_Misi oEscolaP = escolasPrivadas.Find(x => x.Codigo.ToLower() == oEscola.CodigoEscola.ToString().ToLower());
                        if (oEscolaP == null)
                            oEscolaP = new EscolasPrivado_Misi();

                        if (!oEscolaP.IsNew)
                        {
                            int.TryParse(oEscolaP.Codigo, out var codigoAM);
                            oEscola.CodigoAgrupamento = codigoAM;
                        }
                    }
                    // RETORNA O MUNICIPIO DEPENDENDO DO AGRUPAMENTO DA ESCOLA
                    var countryCode = Listas.DevolveCodigoMunicipioDoAgrupamento(oEscola.CodigoAgrupamento);
                    if (countryCode == 0)
                    {
                        // DataTable.Select with a numeric filter such as "Cod_escola=1234" returns
                        // every row for that school. Only the first row is read.
                        DataRow[] ffff = dtCodMunicipio.Select("Cod_escola=" + oEscola.CodigoEscola);
                        if (ffff.Length > 0)
                            Int32.TryParse(ffff[0][1].ToString(), out countryCode);
                    }
                    oEscola.CodigoMunicipio = countryCode;
                    // For secondary years the line gets provisional course data: the
                    // modality/course text with code 0 and not professional.
                    if (AnoCurricular >= 14 && varMatriculaE.Preferencia > 0)
                    {
                        oEscola.NomeCurso = mudancaMod;
                        oEscola.CodigoCurso = varMatCodCurso;
                        oEscola.CursoProfissional = varMatCursoProfissional;
                    }
                    // The list is cleared before refilling, so a reused line does not collect the
                    // same disciplines twice.
                    oEscola.DisciplinasDesejadas.Clear();
                    oEscola.DisciplinasDesejadas.AddRange(disciplinasDesejadas);
                    if (linhaNova)
                        varCandidaturaCabeca.LinhasCandidatura.Add(oEscola);
                }
                IdMatParaCandidatura[varMatricula.IdMatricula] = varCandidaturaCabeca;
            }

            // PROCESSAR CSV PARA COMPLETAR INFORMACOES GERAIS DA ETAPA ANTERIOR
            // [0] - CSV - id Matricula
            // [1] - CSV - id Matricula - ano curricular
            // [24] + [25] - CSV - [Apelido anterior] + [Apelido Alterado]
            // [36] - CSV - filhos menores aos cuidados
            // [29] - CSV - [Abono] - Caso exista M1 - da 1 ate o 6

            // [52] - CSV - Modalidade de ensino 1ª opcao
            // [53] - CSV - Curso 1ª opcao
            // [55] - CSV - Disciplinas de opcao 1ª opcao
            // [56] - CSV - Lingua estrangeira 1ª opcao

            // [61] - CSV - Modalidade de ensino 2ª opcao
            // [62] - CSV - Curso 2ª opcao
            // [64] - CSV - Disciplinas de opcao  2ª opcao
            // [65] - CSV - Lingua estrangeira 2ª opcao

            // [70] - CSV - Modalidade de ensino 3ª opcao
            // [71] - CSV - Curso 3ª opcao
            // [73] - CSV - Disciplinas de opcao 3ª opcao
            // [74] - CSV - Lingua estrangeira 3ª opcao

            // [79] - CSV - Modalidade de ensino 4ª opcao
            // [80] - CSV - Curso 4ª opcao
            // [82] - CSV - Disciplinas de opcao 4ª opcao
            // [83] - CSV - Lingua estrangeira 4ª opcao

            // [88] - CSV - Modalidade de ensino 5ª opcao
            // [89] - CSV - Curso 5ª opcao
            // [91] - CSV - Disciplinas de opcao 5ª opcao
            // [92] - CSV - Lingua estrangeira 5ª opcao

            foreach (string[] linhaCSV in CsvData)
            {
                // Convert.ToInt32 throws FormatException when column 0 is not an integer. Column 0
                // must therefore be numeric on every CSV row, including rows with no matching
                // enrolment.
                int idMatriculaCsv = Convert.ToInt32(linhaCSV[0]);

                // Rows are ignored when their enrolment was skipped for an unchanged hash, had no
                // agrupamento school, or does not exist in the XML.
                if (IdMatParaCandidatura.ContainsKey(idMatriculaCsv))
                {
                    var oCandidatura = IdMatParaCandidatura[idMatriculaCsv];
                    string ApelidoCompletoAlterado = linhaCSV[24] + linhaCSV[25];

                    // Renewal means the student was resolved to a database enrolment for this
                    // school year (matriculadoAnoAnterior). Otherwise it stays false.
                    var isRenovacao = false;
                    if (oCandidatura.PkAluno > 0)
                    {
                        var infoAluno = listaEstudanteMatriculaAno.FirstOrDefault(x => x.pkAluno == oCandidatura.PkAluno);
                        if (infoAluno != null)
                            isRenovacao = infoAluno.matriculadoAnoAnterior;
                    }

                    // The flag is set only for "s" or "S". Any other value leaves it as it was.
                    string PaisestudantesMenoresIdade = linhaCSV[36];
                    if (PaisestudantesMenoresIdade.ToLower() == "s")
                        oCandidatura.PaisEstudantesMenores = true;

                    // The checks run from 1 to 6 and each match overwrites the last, so the
                    // highest digit present wins. Example: "1 ou 3" gives 3. A value with no digit
                    // from 1 to 6 keeps the allowance set in the XML pass.
                    string abonoFamiliaCsv = linhaCSV[29];
                    if (abonoFamiliaCsv.Contains("1"))
                        oCandidatura.EscalaoAbonoFamilia = 1;
                    if (abonoFamiliaCsv.Contains("2"))
                        oCandidatura.EscalaoAbonoFamilia = 2;
                    if (abonoFamiliaCsv.Contains("3"))
                        oCandidatura.EscalaoAbonoFamilia = 3;
                    if (abonoFamiliaCsv.Contains("4"))
                        oCandidatura.EscalaoAbonoFamilia = 4;
                    if (abonoFamiliaCsv.Contains("5"))
                        oCandidatura.EscalaoAbonoFamilia = 5;
                    if (abonoFamiliaCsv.Contains("6"))
                        oCandidatura.EscalaoAbonoFamilia = 6;

                    // An unrecognised description maps to 0. Whenever the mapped year differs from
                    // AnoCurricular, the whole application is dropped from the results, not only
                    // its CSV data.
                    string anoDescricao = linhaCSV[1];
                    int ano = RetornaAno(anoDescricao, isRenovacao);
                    if (AnoCurricular != ano)
                    {
                        IdMatParaCandidatura.Remove(idMatriculaCsv);
                        continue;
                    }

                    // AnosCurriculares pairs a year code with its description. Without a matching
                    // pair, the lines get only the numeric year.
                    var oAno = MunicipioSISOService.AnosCurriculares().FirstOrDefault(x => x.Item1 == ano);
                    oCandidatura.AnoCurricular = ano;
                    if (oAno != null)
                    {
                        oCandidatura.LinhasCandidatura.ForEach(e => e.AnoCurricular = oAno.Item1);
                        oCandidatura.LinhasCandidatura.ForEach(e => e.AnoDescricao = oAno.Item2);
                    }
                    else
                    {
                        oCandidatura.LinhasCandidatura.ForEach(e => e.AnoCurricular = ano);
                    }
                    // The first course listed for the year is taken. The indexer throws
                    // ArgumentOutOfRangeException if CursosPorAno returns an empty list.
                    var oCurso = Listas.CursosPorAno(ano)[0];
                    // Below 14 every line gets that default course. From 14 onwards courses come
                    // from the per-preference CSV columns.
                    if (ano < 14)
                    {
                        oCandidatura.LinhasCandidatura.ForEach(e => e.CodigoCurso = oCurso.Item1);
                        oCandidatura.LinhasCandidatura.ForEach(e => e.NomeCurso = oCurso.Item2);
                    }
                    else
                    {
                        // Each preference 1 to 5 has a block of columns with a stride of 9,
                        // starting at 52. A block is read only when the row is long enough to
                        // include its last column. Example: a 70-field row passes the 57 and 66
                        // checks, so only preferences 1 and 2 get course data.
                        Dictionary<int, cursoSecundario> refCSList = new Dictionary<int, cursoSecundario>();
                        if (linhaCSV.Length >= 57)
                            refCSList[1] = new cursoSecundario() { ModalidadeEnsino = linhaCSV[52], Curso = linhaCSV[53], DiscipOpcao = linhaCSV[55], LingEstrangeira = linhaCSV[56] };
                        if (linhaCSV.Length >= 66)
                            refCSList[2] = new cursoSecundario() { ModalidadeEnsino = linhaCSV[61], Curso = linhaCSV[62], DiscipOpcao = linhaCSV[64], LingEstrangeira = linhaCSV[65] };
                        if (linhaCSV.Length >= 75)
                            refCSList[3] = new cursoSecundario() { ModalidadeEnsino = linhaCSV[70], Curso = linhaCSV[71], DiscipOpcao = linhaCSV[73], LingEstrangeira = linhaCSV[74] };
                        if (linhaCSV.Length >= 84)
                            refCSList[4] = new cursoSecundario() { ModalidadeEnsino = linhaCSV[79], Curso = linhaCSV[80], DiscipOpcao = linhaCSV[82], LingEstrangeira = linhaCSV[83] };
                        if (linhaCSV.Length >= 93)
                            refCSList[5] = new cursoSecundario() { ModalidadeEnsino = linhaCSV[88], Curso = linhaCSV[89], DiscipOpcao = linhaCSV[91], LingEstrangeira = linhaCSV[92] };

                        foreach (var varCandidaturaLinha in oCandidatura.LinhasCandidatura)
                        {
                            // Se houver indicação ao curso o Template vem apenas com o Curso preenchido
                            if ( ! refCSList.ContainsKey(varCandidaturaLinha.OrdemPreferencia))
                                continue;
                            var varCursoCsv = refCSList[varCandidaturaLinha.OrdemPreferencia];
                            // GetCurso returns code 0, the raw CSV name and not-professional when
                            // no catalogue course matches exactly.
                            Tuple<int, string, bool> curso = GetCurso(varCursoCsv.Curso);
                            varCandidaturaLinha.NomeCurso = curso.Item2;
                            varCandidaturaLinha.CodigoCurso = curso.Item1;
                            varCandidaturaLinha.CursoProfissional = curso.Item3;
                            // A new list replaces the XML-derived disciplines, so for this line
                            // only the CSV language and option subjects remain.
                            varCandidaturaLinha.DisciplinasDesejadas = new List<string>();
                            varCandidaturaLinha.DisciplinasDesejadas.Add(varCursoCsv.LingEstrangeira);
                            // The language placeholder is removed and comma spacing is normalised
                            // before splitting. Example: "Língua Estrangeira I, II ou III,
                            // Geografia A , Filosofia" becomes ", Geografia A, Filosofia", then
                            // ",Geografia A,Filosofia". The split drops the empty entry, giving
                            // ["Geografia A", "Filosofia"].
                            string ListaTotalDisciplinas = varCursoCsv.DiscipOpcao.Replace("Língua Estrangeira I, II ou III", "").Replace(" ,", ",").Replace(", ", ",");
                            varCandidaturaLinha.DisciplinasDesejadas.AddRange(ListaTotalDisciplinas.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).ToList());
                        }
                    }
                }
            }
            if (logHashInalterado.Count > 0)
            {
                Log.Add("");
                Log.Add("Candidaturas que foram atualizadas.");
                Log.AddRange(logHashInalterado);
            }
        }

        /// <summary>
        /// First, catalogue courses whose name contains nomeCurso are collected, ignoring case.
        /// Each candidate then has the "Ensino Secundário, " prefix removed and is lowercased, and
        /// it must have the same number of space-separated words and the same text once spaces are
        /// removed. Example: "Ciências e Tecnologias" matches "Ensino Secundário, Ciências e
        /// Tecnologias", since both reduce to three words and "ciênciasetecnologias". The third
        /// item is false for a fixed set of course codes and true for all others.
        /// </summary>
        private Tuple<int, string, bool> GetCurso(string nomeCurso)
        {
            var cur = Listas.Cursos().FindAll(x => x.Item2.ToLower()
                                        .Contains(nomeCurso.ToLower()));
            if (cur != null)
            {
                var cursoSplit = nomeCurso.ToLower().Split(' ');
                foreach (var c in cur)
                {
                    var curXMLSplit = c.Item2
                                       .Replace("Ensino Secundário, ", "")
                                       .ToLower().Split(' ');
                    if (curXMLSplit.Length == cursoSplit.Length)
                        if (string.Equals(string.Join("", curXMLSplit), string.Join("", cursoSplit)))
                            return new Tuple<int, string, bool>(c.Item1, c.Item2, !c.Item1.IsIn(480, 521, 276, 277, 278, 279, 280, 281));
                }
            }
            return new Tuple<int, string, bool>(0, nomeCurso, false);
        }

        /// <summary>
        /// Resolves every XML enrolment to a student in the database, first by NIF and then by BI.
        /// It loads that student's enrolment for anoL, leaving out situations 2 and 3, and derives
        /// repetition, allowance, processo and previous school from it. A student without such a
        /// row falls back to the portal's previous-school entry. The output holds one entry per XML
        /// enrolment, in XML order.
        /// </summary>
        private List<DadosMatriculaInovarAlunos> GetMatriculaInfoIfExists(List<Escolas_Misi> escolasPublicas, List<EscolasPrivado_Misi> escolasPrivadas)
        {

            // This is a lazy projection, so it is evaluated again by each loop over it. For each
            // enrolment, escola is the entry with preference -1, or null when there is none.
            var idNifsBis = XmlData.Matricula.Select(l => new
            {
                idMatricula = l.IdMatricula,
                nif = l.Aluno.NumNif,
                bi = l.Aluno.NumDoc,
                escola = l.Escola.FirstOrDefault(x => x.Preferencia == -1)
            });
            var listaNifs = new List<StudentFinder.NIFeBi>();
            foreach (var n in idNifsBis)
                listaNifs.Add(new StudentFinder.NIFeBi() { BI = n.bi, NIF = n.nif });
            var idsAlunos = StudentFinder.TryToLoadIdsAlunos(listaNifs);
            var idpks = idsAlunos.Select(x => x.IdAluno).Distinct().ToList();
            // A -1 placeholder keeps the IN list non-empty, so the SQL text stays valid when no
            // student was found.
            if (!idpks.Any())
                idpks.Add(-1);

            // The subsonic builder produces the select with the inner join to Turma. The left join
            // to AvaliacaoMatriculaTurma and the WHERE clause are appended as raw text. The
            // filters are year anoL, student ids in the comma list, and situation not 2 or 3.
            string sql = InovarDal.DALENSINOBASICO.DB.Select(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Aluno,
                                                             InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Nivel,
                                                             Turma.Columns.Fk_Escola,
                                                             InovarDal.DALENSINOBASICO.Matricula.Columns.EscalaoAbonoFamilia,
                                                             InovarDal.DALENSINOBASICO.Matricula.Columns.EscalaoAse,
                                                             InovarDal.DALENSINOBASICO.Matricula.Columns.TransitaExtenso,
                                                             AvaliacaoMatriculaTurma.Columns.Fk_AvaliacaoMatricula)
                                                     .From(InovarDal.DALENSINOBASICO.Matricula.Schema)
                                                     .InnerJoin(Turma.Pk_TurmaColumn, InovarDal.DALENSINOBASICO.Matricula.Fk_TurmaColumn)
                                                     .BuildSqlStatement()
                         + "left join " + InovarDal.DALENSINOBASICO.Tables.AvaliacaoMatriculaTurma + " on " + Turma.Columns.Pk_Turma + " = " + AvaliacaoMatriculaTurma.Fk_TurmaColumn.QualifiedName
                         + " and " + AvaliacaoMatriculaTurma.Columns.Fk_Matricula + " = " + InovarDal.DALENSINOBASICO.Matricula.Columns.Pk_Matricula +
                         " Where " + Turma.Columns.AnoLectivo + " = " + anoL + " And " + InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Aluno + " in (" + idpks.ToCsv() + ")" +
                         " And " + InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_SituacaoDaMatricula + " not in (2, 3)";

            DataTable dtMatriculas = SQL.Q(BdItem.DataWarehouse, sql);
            var escolaAgrupamentos = new EscolasAgrupamentoCollection().Load().ToList();
            var listaSaida = new List<DadosMatriculaInovarAlunos>();
            foreach (var cand in idNifsBis)
            {
                DadosMatriculaInovarAlunos oDadosMatricula = new DadosMatriculaInovarAlunos();
                oDadosMatricula.idPortal = cand.idMatricula;

                // A NIF match is tried first and skipped when the portal NIF is 0. The fallback
                // compares the BI both as given and in its 8-digit form, and is skipped when the
                // BI is blank.
                var oStudent = idsAlunos.FirstOrDefault(x => cand.nif != 0 && x.NIF == cand.nif);
                if (oStudent != null)
                    oDadosMatricula.pkAluno = oStudent.IdAluno;
                else
                {
                    string bi8Digitos = new StudentFinder.NIFeBi { BI = cand.bi }.BI8Digitos();
                    oStudent = idsAlunos.FirstOrDefault(x => !string.IsNullOrWhiteSpace(cand.bi) && (x.BI == cand.bi || x.BI == bi8Digitos));
                    if (oStudent != null)
                        oDadosMatricula.pkAluno = oStudent.IdAluno;
                }

                if (oDadosMatricula.pkAluno != 0)
                {
                    // A student with several rows for the year is resolved from the first row
                    // only, in the order the query returned them.
                    DataRow[] foundRows = dtMatriculas.Select(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Aluno + " = " + oDadosMatricula.pkAluno);
                    if (foundRows.Length > 0)
                    {
                        int idAvaliacaoMatricula = DataRows.Try(foundRows.First(), AvaliacaoMatriculaTurma.Columns.Fk_AvaliacaoMatricula, 0);
                        int idNivel = DataRows.Try(foundRows.First(), InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Nivel, 0);
                        bool reprovado = false;
                        // For Fk_Nivel 9 or 11, the student counts as having failed unless
                        // TransitaExtenso, uppercased, is one of the three listed words. For level
                        // 14, failure means the evaluation id is not 1 or 3. Any other level never
                        // counts as failed.
                        if (idNivel.IsIn(9, 11))
                        {
                            string transitaExtenso = DataRows.Try(foundRows.First(), InovarDal.DALENSINOBASICO.Matricula.Columns.TransitaExtenso).ToUpper();
                            reprovado = ! transitaExtenso.IsIn("TRANSITA", "APROVADO", "PROGRIDE");
                        }
                        else if (idNivel == 14)
                        {
                            reprovado = !idAvaliacaoMatricula.IsIn(1, 3);
                        }

                        oDadosMatricula.reprovado = reprovado;
                        oDadosMatricula.matriculadoAnoAnterior = true;
                        // The allowance comes from EscalaoAbonoFamilia. When that is 0, EscalaoAse
                        // is used instead: ending in "A" gives 1 and ending in "B" gives 2,
                        // case-insensitive.
                        oDadosMatricula.abonoFamilia = DataRows.Try(foundRows.FirstOrDefault(), InovarDal.DALENSINOBASICO.Matricula.Columns.EscalaoAbonoFamilia, 0);
                        if (oDadosMatricula.abonoFamilia == 0)
                        {
                            string escalaoAse = DataRows.Try(foundRows.FirstOrDefault(), InovarDal.DALENSINOBASICO.Matricula.Columns.EscalaoAse);
                            if (escalaoAse.ToUpper().EndsWith("A"))
                                oDadosMatricula.abonoFamilia = 1;
                            if (escalaoAse.ToUpper().EndsWith("B"))
                                oDadosMatricula.abonoFamilia = 2;
                        }
                        // processo is set only here, when a database enrolment row exists. A
                        // student found by NIF or BI but with no row for the year keeps processo 0
                        // and is reset below.
                        oDadosMatricula.processo = oStudent.Processo;
                        var idEscola = DataRows.Try(foundRows.FirstOrDefault(), Turma.Columns.Fk_Escola, 0);
                        // The school id from Turma is turned into its public school code through
                        // EscolasAgrupamento.CodigoEscolaMISI, and that code is then looked up in
                        // the public catalogue.
                        var oEscolaAgrupamento = escolaAgrupamentos.FirstOrDefault(x => x.Pk_EscolaAgrupamento == idEscola);
                        Escolas_Misi oEscola = escolasPublicas.Find(x => x.Cod_Escola.ToString() == oEscolaAgrupamento.CodigoEscolaMISI);
                        if (oEscola != null)
                        {
                            oDadosMatricula.codigoEscolaAnterior = oEscola.Cod_Escola;
                            oDadosMatricula.codigoAgrupamentoAnterior = oEscola.Agrup_Id;
                        }
                    }
                }
                // CASO NAO ESTEJA MATRICULADO VIA NEGAUI, VAI VERIFICAR O CODIGO DE ESCOLA DO PORTAL
                if (oDadosMatricula.processo == 0)
                {
                    // Without processo the match is discarded by setting pkAluno back to 0. The
                    // previous school is then taken from the portal's preference -1 entry, trying
                    // in turn the public catalogue, the private catalogue and the raw portal code.
                    oDadosMatricula.pkAluno = 0;
                    if (cand.escola != null)
                    {
                        Escolas_Misi oEscola = escolasPublicas.Find(x => x.Cod_Escola == cand.escola.CodEscola);
                        if (oEscola != null)
                        {
                            // Unlike the line agrupamento above, this checks whether Agrup_Id has
                            // a value, not whether it is 0. A school with no agrupamento gives its
                            // own code.
                            oDadosMatricula.codigoAgrupamentoAnterior = oEscola.Agrup_IdHasValue ? oEscola.Agrup_Id : oEscola.Cod_Escola;
                            oDadosMatricula.codigoEscolaAnterior = oEscola.Cod_Escola;
                        }
                        else
                        {
                            EscolasPrivado_Misi oEscolaP = escolasPrivadas.Find(x => x.Codigo.ToLower() == cand.escola.CodEscola.ToString().ToLower());
                            if (oEscolaP != null)
                            {
                                // The private code was matched against the numeric portal code as
                                // text, so converting it back gives that same number.
                                oDadosMatricula.codigoAgrupamentoAnterior = Convert.ToInt32(oEscolaP.Codigo);
                                oDadosMatricula.codigoEscolaAnterior = Convert.ToInt32(oEscolaP.Codigo);
                            }
                            else
                            {
                                oDadosMatricula.codigoAgrupamentoAnterior = Convert.ToInt32(cand.escola.CodEscola);
                                oDadosMatricula.codigoEscolaAnterior = Convert.ToInt32(cand.escola.CodEscola);
                            }
                        }
                    }

                }
                listaSaida.Add(oDadosMatricula);
            }
            return listaSaida;
        }

        private List<CandidaturaEscolas> MatchEscolasCurso(List<CandidaturaEscolas> oEscolasAntigas,
                                                           List<CandidaturaEscolas> oEscolasXML)
        {
            for (int i = 0; i < oEscolasXML.Count; i++)
            {
                if (oEscolasXML[i].CodigoEscola > 0)
                {
                    var oEscolaAntiga =
                        oEscolasAntigas.FirstOrDefault(e => e.CodigoEscola == oEscolasXML[i].CodigoEscola);
                    if (oEscolaAntiga != null)
                    {
                        var listaOpcoes = new List<string>();
                        listaOpcoes.AddRange(oEscolasXML[i].Opcoes.Split(','));
                        listaOpcoes.AddRange(oEscolaAntiga.Opcoes.Split(','));
                        oEscolasXML[i].Opcoes = string.Join(",",
                                                            listaOpcoes.Distinct().ToList());
                        oEscolasXML[i].CodigoCurso = oEscolaAntiga.CodigoCurso;
                        oEscolasXML[i].Curso = oEscolaAntiga.Curso;
                    }
                }
            }
            return oEscolasXML;
        }

        private List<CandidaturaLinha> MatchEscolasCurso(List<CandidaturaLinha> oEscolasAntigas,
                                                         List<CandidaturaLinha> oEscolasXML)
        {
            for (int i = 0; i < oEscolasXML.Count; i++)
            {
                if (oEscolasXML[i].CodigoEscola > 0)
                {
                    var oEscolaAntiga =
                        oEscolasAntigas.FirstOrDefault(e => e.CodigoEscola == oEscolasXML[i].CodigoEscola);
                    if (oEscolaAntiga != null)
                    {
                        var listaOpcoes = new List<string>();
                        listaOpcoes.AddRange(oEscolasXML[i].DisciplinasDesejadas);
                        listaOpcoes.AddRange(oEscolaAntiga.DisciplinasDesejadas);
                        oEscolasXML[i].DisciplinasDesejadas = listaOpcoes.Distinct().ToList();
                        oEscolasXML[i].CodigoCurso = oEscolaAntiga.CodigoCurso;
                        oEscolasXML[i].NomeCurso = oEscolaAntiga.NomeCurso;
                    }
                }
            }
            return oEscolasXML;
        }

        // Chega a ir até aos ANOS CURRICULARES DE INSERÇÃO DA CANDIDATURA INTERESSADO
        private void DetectaNIFSDuplicados()
        {
            var varListaCandidaturas = CandidaturasGeradas();
            var nifsNovosExistentescomAno = (
                                           varListaCandidaturas.Select(x => x.NumeroDeIdentificacao.ToString() + "Ano:" + x.GetCodAno().ToString())
                                                               .Distinct()).ToList();
            foreach (var hash in nifsNovosExistentescomAno)
            {
                // Devolve todas as candidaturas que estao no array de todas 
                // as candidaturas apresentas no SISO e no portal
                // com o mesmo NIF DO ALUNO
                var cands = varListaCandidaturas.Where(x => x.NumeroDeIdentificacao.ToString() + "Ano:" + x.GetCodAno()
                                                             .ToString() == hash).ToList();
                // Vai buscar a 1a candidatura existente com esse NIF
                var nifDup = cands.FirstOrDefault().NumeroDeIdentificacao;
                // Vai buscar o ano de identificacao da candidatura, pois é esse que vai ser alterado na apresentacao de listas
                var ano = cands.FirstOrDefault().GetCodAno();
                // Serve para caso seja 1o, 2o ou 3o quando ela opta pelo 1o Ciclo
                // caso exista algum 2o ciclo com o mesmo id (o da 1a candidatura que esta na lista cands) altera ela tambem
                var listaAnosCurriculares = new List<int>();
                if (ano == 1 || ano == 2 || ano == 5)
                {
                    listaAnosCurriculares.Add(1);
                    listaAnosCurriculares.Add(2);
                    listaAnosCurriculares.Add(3);

                }
                else
                {
                    listaAnosCurriculares.Add(ano);
                }
                var candidaturasDuplicadas = IdMatParaCandidatura.Where(i => i.Value.NumeroDeIdentificacao == nifDup && i.Value.GetCodAno().IsIn(ano));

            }
        }

        /// <summary>
        /// Returns a new list of the headers left after ProcessarDados, with wrong-year
        /// applications already removed. The dictionary is only created in ProcessarDados, so
        /// calling this first throws NullReferenceException.
        /// </summary>
        public List<CandidaturaCab> CandidaturasGeradas()
        {
            return IdMatParaCandidatura.Values.ToList();
        }

        /// <summary>
        /// Looks up the school of the student's first enrolment in anoLetivo, leaving out
        /// situations 2 and 3. It returns a one-entry dictionary mapping Agrup_Id to Cod_Escola, or
        /// {0: 0} when there is no enrolment or either school lookup fails.
        /// </summary>
        public Dictionary<int, int> RetornaAgrupamentoEscolaMISI(int anoLetivo, int pkAluno)
        {
            var saida = new Dictionary<int, int>();

            Constraint query = InovarDal.DALENSINOBASICO.DB.Select(Turma.Columns.Fk_Escola).From(InovarDal.DALENSINOBASICO.Matricula.Schema)
                                             .InnerJoin(Turma.Pk_TurmaColumn, InovarDal.DALENSINOBASICO.Matricula.Fk_TurmaColumn)
                                             .Where(Turma.Columns.AnoLectivo).IsEqualTo(anoLetivo)
                                             .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Aluno).IsEqualTo(pkAluno)
                                             .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_SituacaoDaMatricula);
            // NotIn(2, 3) completes the last And, which was left open on Fk_SituacaoDaMatricula.
            DataTable dt = query.NotIn(2, 3).ExecuteDataSet().Tables[0];
            int codigoEscola = 0;
            if (dt.Rows.Count > 0)
            {
                codigoEscola = Convert.ToInt32(dt.Rows[0][0]);
            }

            // Turma's Fk_Escola is the EscolasAgrupamento key. Its CodigoEscolaMISI is then used
            // to load the public catalogue row by Cod_Escola.
            var objetoEscolaAgrupamento = new EscolasAgrupamento(codigoEscola);
            if (!objetoEscolaAgrupamento.IsNew)
            {
                var objetoEscolaMISI = new Escolas_Misi(Escolas_Misi.Columns.Cod_Escola, objetoEscolaAgrupamento.CodigoEscolaMISI);
                if (!objetoEscolaMISI.IsNew)
                {
                    saida.Add(objetoEscolaMISI.Agrup_Id, objetoEscolaMISI.Cod_Escola);
                    return saida;
                }
            }
            saida.Add(0, 0);
            return saida;
        }

        private Dictionary<int, int> RetornaDicionarioIDCandidaturaAno()
        {
            var saida = new Dictionary<int, int>();
            saida.Add(0, 0);
            foreach (string[] linhaCSV in CsvData)
            {
                int idMatriculaPortal = Convert.ToInt32(linhaCSV[0]);
                string anoDescricao = linhaCSV[1];
                string ApelidoCompletoAlterado = linhaCSV[24] + linhaCSV[25];
                var isRenovacao = ApelidoCompletoAlterado.Trim() != "";
                int ano = RetornaAno(anoDescricao, isRenovacao);

                if (!saida.ContainsKey(idMatriculaPortal))
                {
                    saida.Add(idMatriculaPortal, ano);
                }
            }
            return saida;
        }

        /// <summary>
        /// Maps a CSV year description to an internal year code: "PRESC" in any case gives 1, and
        /// "N.º ano" gives N + 4 for N from 1 to 12, so "10.º Ano" gives 14. Descriptions that only
        /// start with "N." map the same way; "10." cannot match the "1." test because its second
        /// character is '0'. Anything else gives 0.
        /// </summary>
        private int RetornaAno(string descricaoAno, bool renovacao)
        {
            int ano = 0;
            if (descricaoAno.ToUpper() == "PRESC" && renovacao == false)
            {
                ano = 1;
            }
            else if (descricaoAno.ToUpper() == "PRESC" && renovacao == true)
            {
                ano = 1;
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
            else if (descricaoAno.ToLower().StartsWith("10."))
            {
                ano = 14;
            }
            else if (descricaoAno.ToLower().StartsWith("11."))
            {
                ano = 15;
            }
            else if (descricaoAno.ToLower().StartsWith("12."))
            {
                ano = 16;
            }
            return ano;
        }

        private bool PreRenovacao(int pkAluno, int anoLetivo)
        {
            Constraint query = InovarDal.DALENSINOBASICO.DB.Select(InovarDal.DALENSINOBASICO.Matricula.Columns.Pk_Matricula).From(InovarDal.DALENSINOBASICO.Matricula.Schema)
                                             .InnerJoin(Turma.Pk_TurmaColumn, InovarDal.DALENSINOBASICO.Matricula.Fk_TurmaColumn)
                                             .Where(Turma.Columns.AnoLectivo).IsEqualTo(anoLetivo)
                                             .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_Aluno).IsEqualTo(pkAluno)
                                             .And(InovarDal.DALENSINOBASICO.Matricula.Columns.Fk_SituacaoDaMatricula);
            DataTable dt = query.NotIn(2, 3).ExecuteDataSet().Tables[0];
            if (dt.Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Collapses runs of spaces and trims the ends, e.g. "  Ana   Maria " becomes "Ana Maria".
        /// A null input throws NullReferenceException.
        /// </summary>
        private string RemoveEspacosDuplicados(string frase)
        {
            return string.Join(" ", frase.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Returns each public school code with C: the Concelho, or the first four characters of
        /// Freguesia when Concelho is null or empty. ProcessarDados reads C by column index 1.
        /// </summary>
        private DataTable RetornaMunicipio()
        {
            string query = @" select Cod_Escola, 
            case isnull(Concelho, '') 
            when '' then  left(Freguesia, 4) collate database_default else Concelho end C
            from Escolas_MISI 
            left join Agrupamentos_MISI on Cod_Agrupamento = Agrup_ID 
            order by C ";
            DataTable dt = SQL.Q(BdItem.InovarMais, query);
            return dt;
        }

        /// <summary>
        /// cp4 is kept as given when it parses to a positive integer, otherwise it becomes "0000";
        /// it is not padded. cp3 is left-padded to three digits when it parses to a positive
        /// number, otherwise it becomes "000". Examples: ("1000", "5") gives "1000-005"; (null,
        /// "abc") gives "0000-000".
        /// </summary>
        private string TrataCodigoPostal(string cp4, string cp3)
        {
            string finalCP = "";
            if (cp4 != null)
            {
                int teste = 0;
                Int32.TryParse(cp4, out teste);
                finalCP = teste > 0 ? cp4 : "0000";
            }
            else
                finalCP = "0000";
            if (cp3 != null)
            {
                int teste = 0;
                Int32.TryParse(cp3.PadLeft(3, '0'), out teste);
                finalCP = finalCP + "-" + (teste > 0 ? cp3.PadLeft(3, '0') : "000");
            }
            else
                finalCP = finalCP + "-000";
            return finalCP;
        }

        /// <summary>
        /// Holds one preference's block of CSV course columns while ProcessarDados assigns courses
        /// to secondary-year lines.
        /// </summary>
        private class cursoSecundario
        {
            public string ModalidadeEnsino { get; set; }
            public string Curso { get; set; }
            public string DiscipOpcao { get; set; }
            public string LingEstrangeira { get; set; }
        }
    }
}
