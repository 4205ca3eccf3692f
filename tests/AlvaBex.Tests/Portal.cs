/*
 * Builds the text of portal import files for the tests: enrollment lists in XML (the 2019 and 2020
 * layouts, plus the namespaced first format) and CSV files read either by column name or by
 * position. A school builder makes each school fragment. Those fragments are passed as the escolas
 * string to an enrollment builder. The enrollment strings are then passed to a list builder, which
 * counts its arguments to fill TotalMatriculas. All values are inserted as given, so callers pass
 * text that is already well-formed XML or CSV.
 */
using System.Linq;

namespace AlvaBex.Tests
{
    /// <summary>Ficheiros do portal das matriculas, nos formatos que cada importador le.</summary>
    public static class Portal
    {
        /// <summary>
        /// TotalMatriculas is the number of arguments, and the enrollments are joined with no
        /// separator. A call with no arguments gives a list with a total of 0 and no Matricula
        /// elements.
        /// </summary>
        public static string Lista(params string[] matriculas) =>
            $"<ListaMatriculas><TotalMatriculas>{matriculas.Length}</TotalMatriculas>{string.Concat(matriculas)}</ListaMatriculas>";

        // ProxyXML2020
        public static string Matricula2020(int id, string nif, string nome, string escolas, string extra = "", string cp = "<Cp4>4700</Cp4><Cp3>12</Cp3>") => $@"
  <Matricula>
    <IdMatricula>{id}</IdMatricula>
    <Aluno><NomeProprio>{nome}</NomeProprio><Apelido>Silva</Apelido><DataNascimento>2014-05-01</DataNascimento>
      <LocalPostal>Braga</LocalPostal>{cp}<Morada>Rua A</Morada><NumDoc>1234567</NumDoc><NumNif>{nif}</NumNif>
      <TipoRelacaoEE>Mãe</TipoRelacaoEE><FilhoPaisMenores>S</FilhoPaisMenores></Aluno>
    <EncarregadoEducacao><NomeProprio>Ana</NomeProprio><Apelido>Silva</Apelido><TipoDoc>8</TipoDoc><NumDoc>999</NumDoc>
      <MoradaResidencia>Rua A</MoradaResidencia><Cp4Residencia>4700</Cp4Residencia><Cp3Residencia>12</Cp3Residencia></EncarregadoEducacao>
    {escolas}{extra}
  </Matricula>";

        /// <summary>
        /// A null ano leaves out the AnoEscolaridade element entirely. Lowercasing is needed
        /// because bool.ToString gives "True"/"False", while the file holds "true"/"false".
        /// </summary>
        public static string Escola2020(int preferencia, string cod, bool colocado, string ano = "1", string modalidade = "Ensino Regular") =>
            $"<Escola><Preferencia>{preferencia}</Preferencia>{(ano == null ? "" : $"<AnoEscolaridade>{ano}</AnoEscolaridade>")}<Colocado>{colocado.ToString().ToLower()}</Colocado>" +
            $"<NomeEscola>Escola {cod}</NomeEscola><CodEscola>{cod}</CodEscola><ModalidadeEnsino>{modalidade}</ModalidadeEnsino></Escola>";

        // ProxyXML2019
        public static string Matricula2019(int id, string nif, string nome, int parentesco, string escolas) => $@"
  <Matricula>
    <IdMatricula>{id}</IdMatricula>
    <Aluno><NomeProprio>{nome}</NomeProprio><Apelido>Costa</Apelido><DataNascimento>2013-02-03</DataNascimento>
      <LocalPostal>Porto</LocalPostal><Cp4>4000</Cp4><Cp3>100</Cp3><Morada>Rua B</Morada><NumDoc>7654321</NumDoc><NumNif>{nif}</NumNif></Aluno>
    <EncarregadoEducacao><Parentesco>{parentesco}</Parentesco><NomeProprio>Rita</NomeProprio><Apelido>Costa</Apelido><TipoDoc>4</TipoDoc><NumDoc>888</NumDoc>
      <MoradaResidencia>Rua B</MoradaResidencia><Cp4Residencia>4000</Cp4Residencia><Cp3Residencia>100</Cp3Residencia></EncarregadoEducacao>
    {escolas}
    <InformacaoAdicional><NecessEducativasEspeciais>false</NecessEducativasEspeciais><EscalaoAbonoFamilia>2</EscalaoAbonoFamilia><FrequentaReligiaoEMoral>true</FrequentaReligiaoEMoral></InformacaoAdicional>
  </Matricula>";

        /// <summary>
        /// Unlike Escola2020, cod is an int, no year or modality is written, and
        /// TemIrmaosAFrequentar is always true.
        /// </summary>
        public static string Escola2019(int preferencia, int cod, bool colocado) =>
            $"<Escola><Preferencia>{preferencia}</Preferencia><Colocado>{colocado.ToString().ToLower()}</Colocado><NomeEscola>Escola {cod}</NomeEscola>" +
            $"<CodEscola>{cod}</CodEscola><TemIrmaosAFrequentar>true</TemIrmaosAFrequentar></Escola>";

        /// <summary>O CSV de 2019 e 2020, com as colunas pelo nome: NºMatricula, ano, escola do ano anterior, pais menores, parentesco, modalidade, curso, validade.</summary>
        public static string CsvComNomes(params string[] linhas) =>
            "NºMatricula;Aluno.Ano escolaridade;Escola ano anterior;Aluno.Pais Estudantes Menores;EE.Parentesco;Modalidade Ensino;Curso;Aluno.DataValidade\n" +
            string.Join("\n", linhas);

        // qualavex.Dal.ListaMatriculas, o primeiro formato
        public static string ListaPrimeiroFormato(params string[] matriculas) =>
            "<m:ListaMatriculas xmlns:m=\"http://gepe.min.edu.pt/mnet/schemas/matricula/v1\">" +
            $"<TotalMatriculas>{matriculas.Length}</TotalMatriculas>{string.Concat(matriculas)}</m:ListaMatriculas>";

        /// <summary>
        /// The doc parameter is the whole NumDoc element, so passing "" gives a student with no
        /// document number. The ee text goes inside EncarregadoEducacao, after Email. The extra
        /// text goes before the schools here, whereas Matricula2020 puts it after them.
        /// </summary>
        public static string MatriculaPrimeiroFormato(int id, int nif, string nome, string escolas, int parentesco = 1, string extra = "", string ee = "", string abono = "3", string doc = "<NumDoc>5555555</NumDoc>") => $@"
  <Matricula>
    <IdMatricula>{id}</IdMatricula>
    <Aluno><NomeProprio>{nome}</NomeProprio><Apelido>Sousa</Apelido><DataNascimento>2015-09-09</DataNascimento>
      <LocalPostal>Lisboa</LocalPostal><Cp3>1</Cp3><Cp4>1000</Cp4><Morada>Av. C</Morada><NumPorta>7</NumPorta><AndarLado>2D</AndarLado>
      <TipoDoc>8</TipoDoc>{doc}<NumNif>{nif}</NumNif></Aluno>
    <EncarregadoEducacao><Parentesco>{parentesco}</Parentesco><NomeProprio>Luis</NomeProprio><Apelido>Sousa</Apelido>
      <LocalPostalResidencia>Lisboa</LocalPostalResidencia><Cp3Residencia>1</Cp3Residencia><Cp4Residencia>1000</Cp4Residencia>
      <MoradaResidencia>Av. C</MoradaResidencia><TipoDoc>8</TipoDoc><NumDoc>777</NumDoc><MoradaTrabalho>Rua D</MoradaTrabalho>
      <Cp4Trabalho>1100</Cp4Trabalho><Cp3Trabalho>20</Cp3Trabalho><LocalPostalTrabalho>Lisboa</LocalPostalTrabalho><Email>ee@x.pt</Email>{ee}</EncarregadoEducacao>
    {extra}{escolas}
    <InformacaoAdicional><LinguaEstrangeira>Inglês</LinguaEstrangeira><NecessEducativasEspeciais>0</NecessEducativasEspeciais>
      <FrequentaReligiaoEMoral>1</FrequentaReligiaoEMoral><EscalaoAbonoFamilia>{abono}</EscalaoAbonoFamilia></InformacaoAdicional>
  </Matricula>";

        /// <summary>
        /// Same shape as Escola2019, except that colocado defaults to false and
        /// TemIrmaosAFrequentar is always false.
        /// </summary>
        public static string EscolaPrimeiroFormato(int preferencia, int cod, bool colocado = false) =>
            $"<Escola><Preferencia>{preferencia}</Preferencia><Colocado>{colocado.ToString().ToLower()}</Colocado><NomeEscola>Escola {cod}</NomeEscola>" +
            $"<CodEscola>{cod}</CodEscola><TemIrmaosAFrequentar>false</TemIrmaosAFrequentar></Escola>";

        /// <summary>Uma linha do CSV lido por posicao: [0] id, [1] ano, [24]+[25] renovacao, [29] abono, [36] pais menores; mais colunas a partir de [37].</summary>
        public static string LinhaPosicional(int id, string ano, string renovacao = "", string paisMenores = "N", string abono = "", params (int Coluna, string Valor)[] outras)
        {
            // The row has 37 empty fields when there are no extra columns, and otherwise highest
            // extra column + 1 fields. For example, extras at columns 38 and 40 give 37 + (40 -
            // 36) = 41 fields, indexed 0 to 40. Extra columns are expected to start at 37, as the
            // summary says.
            var campos = Enumerable.Repeat("", 37 + (outras.Length == 0 ? 0 : outras.Max(o => o.Coluna) - 36)).ToArray();
            campos[0] = id.ToString(); campos[1] = ano; campos[24] = renovacao; campos[29] = abono; campos[36] = paisMenores;
            // Extras are written after the fixed fields, so an extra at 0, 1, 24, 29 or 36
            // overrides that fixed value.
            foreach (var o in outras) campos[o.Coluna] = o.Valor;
            // Fields are separated by ';' with no trailing separator. Unset columns stay empty, so
            // a row with no extras has 36 semicolons.
            return string.Join(";", campos);
        }

        /// <summary>
        /// Puts one header line before the rows, then joins the rows with '\n' and adds no final
        /// newline.
        /// </summary>
        public static string CsvPosicional(params string[] linhas) => "cabecalho\n" + string.Join("\n", linhas);
    }
}
