/*
 * Maps an enrolment-list XML document onto a tree of plain objects that XmlSerializer can read and
 * write. ListaMatriculas is the root. It holds a header and repeated Matricula entries, and each
 * Matricula gathers single sections (student, guardian, previous year, enrolment year, medical and
 * extra information) plus repeated Escola choices. A Matricula can also nest further MatriculaT
 * entries, which have the same shape. Every value except TotalMatriculas is kept as the raw
 * element text, so no parsing, validation or shared state lives here. Callers interpret dates,
 * flags and codes themselves.
 */
namespace AlvaBex.CentralMatriculas
{
	/// <summary>
	/// Holds no data of its own and only groups the nested types. A serializer for these shapes is
	/// built on one of the nested types, usually ListaMatriculas, and creating an instance of the
	/// outer class has no effect on reading or writing.
	/// </summary>
	public class ProxyXML2024
	{
		public ProxyXML2024() { }

		/// <summary>
		/// XmlRoot only takes effect when FiliacaoMenor is the top-level type given to a
		/// serializer. When it appears inside Aluno, the element name comes from the attribute on
		/// Aluno's FiliacaoMenor property instead, so both names must be kept in step if either
		/// changes.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "FiliacaoMenor")]
		public class FiliacaoMenor
		{
			/// <summary>
			/// Each backing field is plain text, and an element missing from the input leaves its
			/// field null. A null string property is left out when the object is serialized again,
			/// so absent elements stay absent on a round trip.
			/// </summary>
			private string parentesco;
			private string nomeCompleto;
			/// <summary>
			/// Kept as text, so any date format in the input is accepted as is. Sorting or
			/// comparing these values needs parsing first: as strings, "03/05/2010" sorts before
			/// "2010-01-01" even though it is the later date.
			/// </summary>
			private string dataNascimento;
			private string tipoDoc;
			private string numDoc;
			private string nivelEnsino;
			private string nomeEscola;
			private string codEscola;
			private string numeroAluno;

			/// <summary>
			/// Element names are matched exactly, including case, and in no namespace. An element
			/// written as "parentesco" would not fill this property and would be skipped as unknown
			/// without an error.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Parentesco")]
			public string Parentesco { get { return parentesco; } set { parentesco = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NomeCompleto")]
			public string NomeCompleto { get { return nomeCompleto; } set { nomeCompleto = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DataNascimento")]
			public string DataNascimento { get { return dataNascimento; } set { dataNascimento = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoDoc")]
			public string TipoDoc { get { return tipoDoc; } set { tipoDoc = value; } }

			/// <summary>
			/// NumDoc is read together with TipoDoc, but nothing here checks that the number fits
			/// the document type.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumDoc")]
			public string NumDoc { get { return numDoc; } set { numDoc = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NivelEnsino")]
			public string NivelEnsino { get { return nivelEnsino; } set { nivelEnsino = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NomeEscola")]
			public string NomeEscola { get { return nomeEscola; } set { nomeEscola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "CodEscola")]
			public string CodEscola { get { return codEscola; } set { codEscola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumeroAluno")]
			public string NumeroAluno { get { return numeroAluno; } set { numeroAluno = value; } }
		}

		/// <summary>
		/// The student section of an enrolment. It has two independent address groups,
		/// identification numbers, needs and limitation flags, contacts and an optional parentage
		/// block used when FilhoPaisMenores applies. The class itself enforces none of those links.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "Aluno")]
		public class Aluno
		{
			private string nomeProprio;
			private string apelido;
			private string sexo;
			private string dataNascimento;
			private string naturalidade;
			private string nacionalidade;
			/// <summary>
			/// The postal code is split into LocalPostal, Cp4 and Cp3, and the code never joins
			/// them. Because the parts are strings, leading zeros survive: a Cp4 of "0100" is kept
			/// as four characters, where an int would turn it into 100.
			/// </summary>
			private string localPostal;
			private string cp4;
			private string cp3;
			private string morada;
			private string concelhoMorada;
			private string distritoMorada;
			/// <summary>
			/// The "Adicional" fields mirror the main address field by field. Both groups are
			/// optional and independent, and nothing copies or falls back from one to the other.
			/// </summary>
			private string localPostalAdicional;
			private string cp4Adicional;
			private string cp3Adicional;
			private string moradaAdicional;
			private string concelhoMoradaAdicional;
			private string distritoMoradaAdicional;
			private string tipoDoc;
			private string numDoc;
			private string dataValidadeDoc;
			/// <summary>
			/// NumSns, NumNif and NumNiss are kept as text, so leading zeros are preserved and no
			/// check digit or length is verified.
			/// </summary>
			private string numSns;
			private string numNif;
			private string numNiss;
			/// <summary>
			/// NecessidadesEspecificas, Pei and the three Limitacoes fields are separate strings.
			/// Any rule that one implies another has to live in calling code.
			/// </summary>
			private string necessidadesEspecificas;
			private string pei;
			private string limitacoesVisuais;
			private string limitacoesAuditivas;
			private string limitacoesFala;
			private string tipoRelacaoEE;
			private string caraterizacaoEE;
			private string numSeguro;
			private string seguradora;
			/// <summary>
			/// Aluno.ContactoEmergencia and InformacaoMedica.ContactoEmergencia are separate
			/// fields, and nothing keeps them in sync.
			/// </summary>
			private string contactoEmergencia;
			private string telefone;
			private string email;
			private string emailSecundario;
			/// <summary>
			/// FilhoPaisMenores is stored apart from filiacaoMenor below. A value here does not
			/// create or require the nested block, and the block can be present whatever this says.
			/// </summary>
			private string filhoPaisMenores;
			/// <summary>
			/// A complex child that stays null when the input has no FiliacaoMenor element, so
			/// readers of Parentesco, NomeCompleto and the rest must null-check this first.
			/// </summary>
			private ProxyXML2024.FiliacaoMenor filiacaoMenor;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NomeProprio")]
			public string NomeProprio { get { return nomeProprio; } set { nomeProprio = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Apelido")]
			public string Apelido { get { return apelido; } set { apelido = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Sexo")]
			public string Sexo { get { return sexo; } set { sexo = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DataNascimento")]
			public string DataNascimento { get { return dataNascimento; } set { dataNascimento = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Naturalidade")]
			public string Naturalidade { get { return naturalidade; } set { naturalidade = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Nacionalidade")]
			public string Nacionalidade { get { return nacionalidade; } set { nacionalidade = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LocalPostal")]
			public string LocalPostal { get { return localPostal; } set { localPostal = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Cp4")]
			public string Cp4 { get { return cp4; } set { cp4 = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Cp3")]
			public string Cp3 { get { return cp3; } set { cp3 = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Morada")]
			public string Morada { get { return morada; } set { morada = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ConcelhoMorada")]
			public string ConcelhoMorada { get { return concelhoMorada; } set { concelhoMorada = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DistritoMorada")]
			public string DistritoMorada { get { return distritoMorada; } set { distritoMorada = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LocalPostalAdicional")]
			public string LocalPostalAdicional { get { return localPostalAdicional; } set { localPostalAdicional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Cp4Adicional")]
			public string Cp4Adicional { get { return cp4Adicional; } set { cp4Adicional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Cp3Adicional")]
			public string Cp3Adicional { get { return cp3Adicional; } set { cp3Adicional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "MoradaAdicional")]
			public string MoradaAdicional { get { return moradaAdicional; } set { moradaAdicional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ConcelhoMoradaAdicional")]
			public string ConcelhoMoradaAdicional { get { return concelhoMoradaAdicional; } set { concelhoMoradaAdicional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DistritoMoradaAdicional")]
			public string DistritoMoradaAdicional { get { return distritoMoradaAdicional; } set { distritoMoradaAdicional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoDoc")]
			public string TipoDoc { get { return tipoDoc; } set { tipoDoc = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumDoc")]
			public string NumDoc { get { return numDoc; } set { numDoc = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DataValidadeDoc")]
			public string DataValidadeDoc { get { return dataValidadeDoc; } set { dataValidadeDoc = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumSns")]
			public string NumSns { get { return numSns; } set { numSns = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumNif")]
			public string NumNif { get { return numNif; } set { numNif = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumNiss")]
			public string NumNiss { get { return numNiss; } set { numNiss = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NecessidadesEspecificas")]
			public string NecessidadesEspecificas { get { return necessidadesEspecificas; } set { necessidadesEspecificas = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Pei")]
			public string Pei { get { return pei; } set { pei = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LimitacoesVisuais")]
			public string LimitacoesVisuais { get { return limitacoesVisuais; } set { limitacoesVisuais = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LimitacoesAuditivas")]
			public string LimitacoesAuditivas { get { return limitacoesAuditivas; } set { limitacoesAuditivas = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LimitacoesFala")]
			public string LimitacoesFala { get { return limitacoesFala; } set { limitacoesFala = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoRelacaoEE")]
			public string TipoRelacaoEE { get { return tipoRelacaoEE; } set { tipoRelacaoEE = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "CaraterizacaoEE")]
			public string CaraterizacaoEE { get { return caraterizacaoEE; } set { caraterizacaoEE = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumSeguro")]
			public string NumSeguro { get { return numSeguro; } set { numSeguro = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Seguradora")]
			public string Seguradora { get { return seguradora; } set { seguradora = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ContactoEmergencia")]
			public string ContactoEmergencia { get { return contactoEmergencia; } set { contactoEmergencia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Telefone")]
			public string Telefone { get { return telefone; } set { telefone = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Email")]
			public string Email { get { return email; } set { email = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "EmailSecundario")]
			public string EmailSecundario { get { return emailSecundario; } set { emailSecundario = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "FilhoPaisMenores")]
			public string FilhoPaisMenores { get { return filhoPaisMenores; } set { filhoPaisMenores = value; } }

			/// <summary>
			/// When serialized, the child's inner elements use the names declared on
			/// FiliacaoMenor's own properties, nested under this single FiliacaoMenor element.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute(ElementName = "FiliacaoMenor")]
			public ProxyXML2024.FiliacaoMenor FiliacaoMenor { get { return filiacaoMenor; } set { filiacaoMenor = value; } }
		}

		/// <summary>
		/// The guardian section. Unlike Aluno, its address groups are split into residence and
		/// professional sets. It also carries employment and schooling details and three separate
		/// phone fields.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "EncarregadoEducacao")]
		public class EncarregadoEducacao
		{
			private string nomeProprio;
			private string apelido;
			private string sexo;
			private string dataNascimento;
			private string naturalidade;
			private string nacionalidade;
			private string localPostalResidencia;
			private string cp4Residencia;
			private string cp3Residencia;
			private string moradaResidencia;
			/// <summary>
			/// ConcelhoMorada and DistritoMorada carry no "Residencia" suffix, yet they sit with
			/// the residence group. The professional group spells its equivalents as
			/// ConcelhoMoradaProfissional and DistritoMoradaProfissional.
			/// </summary>
			private string concelhoMorada;
			private string distritoMorada;
			private string localPostalProfissional;
			private string cp4Profissional;
			private string cp3Profissional;
			private string moradaProfissional;
			private string concelhoMoradaProfissional;
			private string distritoMoradaProfissional;
			private string tipoDoc;
			private string numDoc;
			private string numNif;
			private string numNiss;
			private string numCga;
			private string profissao;
			private string situacaoEmprego;
			private string formacaoAcademica;
			/// <summary>
			/// TelfFixo, Telemovel and TelfEmprego are unformatted text; no phone pattern or
			/// country prefix is applied.
			/// </summary>
			private string telfFixo;
			private string telemovel;
			private string telfEmprego;
			private string email;
			private string emailSecundario;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NomeProprio")]
			public string NomeProprio { get { return nomeProprio; } set { nomeProprio = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Apelido")]
			public string Apelido { get { return apelido; } set { apelido = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Sexo")]
			public string Sexo { get { return sexo; } set { sexo = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DataNascimento")]
			public string DataNascimento { get { return dataNascimento; } set { dataNascimento = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Naturalidade")]
			public string Naturalidade { get { return naturalidade; } set { naturalidade = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Nacionalidade")]
			public string Nacionalidade { get { return nacionalidade; } set { nacionalidade = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LocalPostalResidencia")]
			public string LocalPostalResidencia { get { return localPostalResidencia; } set { localPostalResidencia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Cp4Residencia")]
			public string Cp4Residencia { get { return cp4Residencia; } set { cp4Residencia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Cp3Residencia")]
			public string Cp3Residencia { get { return cp3Residencia; } set { cp3Residencia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "MoradaResidencia")]
			public string MoradaResidencia { get { return moradaResidencia; } set { moradaResidencia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ConcelhoMorada")]
			public string ConcelhoMorada { get { return concelhoMorada; } set { concelhoMorada = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DistritoMorada")]
			public string DistritoMorada { get { return distritoMorada; } set { distritoMorada = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LocalPostalProfissional")]
			public string LocalPostalProfissional { get { return localPostalProfissional; } set { localPostalProfissional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Cp4Profissional")]
			public string Cp4Profissional { get { return cp4Profissional; } set { cp4Profissional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Cp3Profissional")]
			public string Cp3Profissional { get { return cp3Profissional; } set { cp3Profissional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "MoradaProfissional")]
			public string MoradaProfissional { get { return moradaProfissional; } set { moradaProfissional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ConcelhoMoradaProfissional")]
			public string ConcelhoMoradaProfissional { get { return concelhoMoradaProfissional; } set { concelhoMoradaProfissional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DistritoMoradaProfissional")]
			public string DistritoMoradaProfissional { get { return distritoMoradaProfissional; } set { distritoMoradaProfissional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoDoc")]
			public string TipoDoc { get { return tipoDoc; } set { tipoDoc = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumDoc")]
			public string NumDoc { get { return numDoc; } set { numDoc = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumNif")]
			public string NumNif { get { return numNif; } set { numNif = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumNiss")]
			public string NumNiss { get { return numNiss; } set { numNiss = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NumCga")]
			public string NumCga { get { return numCga; } set { numCga = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Profissao")]
			public string Profissao { get { return profissao; } set { profissao = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "SituacaoEmprego")]
			public string SituacaoEmprego { get { return situacaoEmprego; } set { situacaoEmprego = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "FormacaoAcademica")]
			public string FormacaoAcademica { get { return formacaoAcademica; } set { formacaoAcademica = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TelfFixo")]
			public string TelfFixo { get { return telfFixo; } set { telfFixo = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Telemovel")]
			public string Telemovel { get { return telemovel; } set { telemovel = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TelfEmprego")]
			public string TelfEmprego { get { return telfEmprego; } set { telfEmprego = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Email")]
			public string Email { get { return email; } set { email = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "EmailSecundario")]
			public string EmailSecundario { get { return emailSecundario; } set { emailSecundario = value; } }
		}

		/// <summary>
		/// Groups three lists that describe overdue subjects. They are linked only by position: the
		/// item at index i of each list is taken to belong to the same subject.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "DisciplinasEmAtrasoTipoDeInscricao")]
		public class DisciplinasEmAtrasoTipoDeInscricao
		{
			/// <summary>
			/// The three lists can come back with different lengths if the input has an uneven
			/// number of elements, so code that pairs them by index should check the counts first.
			/// </summary>
			private System.Collections.Generic.List<string> disciplina;
			private System.Collections.Generic.List<string> ano;
			private System.Collections.Generic.List<string> tipoInscricao;

			/// <summary>
			/// XmlElement on a list makes each item a repeated sibling element with no wrapper
			/// element. Input interleaved as D1 A1 T1 D2 A2 T2 reads into Disciplina [D1,D2], Ano
			/// [A1,A2], TipoInscricao [T1,T2]. Writing it back puts each list in a block: D1 D2 A1
			/// A2 T1 T2.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Disciplina")]
			public System.Collections.Generic.List<string> Disciplina { get { return disciplina; } set { disciplina = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Ano")]
			public System.Collections.Generic.List<string> Ano { get { return ano; } set { ano = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoInscricao")]
			public System.Collections.Generic.List<string> TipoInscricao { get { return tipoInscricao; } set { tipoInscricao = value; } }
		}

		/// <summary>
		/// Optional extra school attached to one Escola choice. Its fields repeat a subset of
		/// Escola's, with the same element names.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "EscolaComplementar")]
		public class EscolaComplementar
		{
			private string anoEscolaridade;
			private string nomeEscola;
			private string codEscola;
			private string tipoCurso;
			private string curso;
			private string linguaEstrangeira;
			private string linguaEstrangeiraAlternativa;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AnoEscolaridade")]
			public string AnoEscolaridade { get { return anoEscolaridade; } set { anoEscolaridade = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NomeEscola")]
			public string NomeEscola { get { return nomeEscola; } set { nomeEscola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "CodEscola")]
			public string CodEscola { get { return codEscola; } set { codEscola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoCurso")]
			public string TipoCurso { get { return tipoCurso; } set { tipoCurso = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Curso")]
			public string Curso { get { return curso; } set { curso = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LinguaEstrangeira")]
			public string LinguaEstrangeira { get { return linguaEstrangeira; } set { linguaEstrangeira = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LinguaEstrangeiraAlternativa")]
			public string LinguaEstrangeiraAlternativa { get { return linguaEstrangeiraAlternativa; } set { linguaEstrangeiraAlternativa = value; } }
		}

		/// <summary>
		/// One school choice. Escola is repeated inside Matricula, and the array keeps document
		/// order, with no sorting by Preferencia.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "Escola")]
		public class Escola
		{
			/// <summary>
			/// Preferencia is text, so ordering by it as a string goes wrong past one digit: "10"
			/// sorts before "2". Parse it to a number before ranking choices.
			/// </summary>
			private string preferencia;
			private string anoEscolaridade;
			private string dataPedidoAntecipacao;
			private string dataPedidoAdiamento;
			/// <summary>
			/// Colocado and the other yes/no style fields (TemIrmaosAFrequentar, CAF, Aaaf,
			/// FrequentaReligiaoEMoral) are kept as the literal text read, with no mapping to bool.
			/// </summary>
			private string colocado;
			private string nomeEscola;
			private string codEscola;
			private string tipoCurso;
			private string curso;
			private string linguaEstrangeira;
			private string linguaEstrangeiraAlternativa;
			private string modalidadeEnsino;
			private string regimeEnsino;
			private string temIrmaosAFrequentar;
			/// <summary>
			/// The field name and its ElementName below share this exact spelling. Changing the
			/// string in the attribute would stop the existing element from being read.
			/// </summary>
			private string anoEscolariadeTurma;
			private string tipoMoradaSeriacao;
			/// <summary>
			/// Aec and the three option fields are independent strings, so options may be filled
			/// even when Aec says otherwise.
			/// </summary>
			private string aec;
			private string aecOpcao1;
			private string aecOpcao2;
			private string aecOpcao3;
			private string caf;
			private string aaaf;
			private string frequentaReligiaoEMoral;
			/// <summary>
			/// Nested per choice, so each Escola in the array can carry its own EscolaComplementar
			/// or none (null).
			/// </summary>
			private ProxyXML2024.EscolaComplementar escolaComplementar;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Preferencia")]
			public string Preferencia { get { return preferencia; } set { preferencia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AnoEscolaridade")]
			public string AnoEscolaridade { get { return anoEscolaridade; } set { anoEscolaridade = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DataPedidoAntecipacao")]
			public string DataPedidoAntecipacao { get { return dataPedidoAntecipacao; } set { dataPedidoAntecipacao = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DataPedidoAdiamento")]
			public string DataPedidoAdiamento { get { return dataPedidoAdiamento; } set { dataPedidoAdiamento = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Colocado")]
			public string Colocado { get { return colocado; } set { colocado = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NomeEscola")]
			public string NomeEscola { get { return nomeEscola; } set { nomeEscola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "CodEscola")]
			public string CodEscola { get { return codEscola; } set { codEscola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoCurso")]
			public string TipoCurso { get { return tipoCurso; } set { tipoCurso = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Curso")]
			public string Curso { get { return curso; } set { curso = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LinguaEstrangeira")]
			public string LinguaEstrangeira { get { return linguaEstrangeira; } set { linguaEstrangeira = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LinguaEstrangeiraAlternativa")]
			public string LinguaEstrangeiraAlternativa { get { return linguaEstrangeiraAlternativa; } set { linguaEstrangeiraAlternativa = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ModalidadeEnsino")]
			public string ModalidadeEnsino { get { return modalidadeEnsino; } set { modalidadeEnsino = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "RegimeEnsino")]
			public string RegimeEnsino { get { return regimeEnsino; } set { regimeEnsino = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TemIrmaosAFrequentar")]
			public string TemIrmaosAFrequentar { get { return temIrmaosAFrequentar; } set { temIrmaosAFrequentar = value; } }

			/// <summary>
			/// The element name must match the spelling "AnoEscolariadeTurma" character for
			/// character.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AnoEscolariadeTurma")]
			public string AnoEscolariadeTurma { get { return anoEscolariadeTurma; } set { anoEscolariadeTurma = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoMoradaSeriacao")]
			public string TipoMoradaSeriacao { get { return tipoMoradaSeriacao; } set { tipoMoradaSeriacao = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Aec")]
			public string Aec { get { return aec; } set { aec = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AecOpcao1")]
			public string AecOpcao1 { get { return aecOpcao1; } set { aecOpcao1 = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AecOpcao2")]
			public string AecOpcao2 { get { return aecOpcao2; } set { aecOpcao2 = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AecOpcao3")]
			public string AecOpcao3 { get { return aecOpcao3; } set { aecOpcao3 = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "CAF")]
			public string CAF { get { return caf; } set { caf = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Aaaf")]
			public string Aaaf { get { return aaaf; } set { aaaf = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "FrequentaReligiaoEMoral")]
			public string FrequentaReligiaoEMoral { get { return frequentaReligiaoEMoral; } set { frequentaReligiaoEMoral = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "EscolaComplementar")]
			public ProxyXML2024.EscolaComplementar EscolaComplementar { get { return escolaComplementar; } set { escolaComplementar = value; } }
		}

		/// <summary>
		/// The student's previous school year: where they studied, the course and class, foreign
		/// languages by year, whether they moved up, and any change of path or transfer.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "AnoAnterior")]
		public class AnoAnterior
		{
			private string nivelEnsino;
			/// <summary>
			/// The name contains a non-ASCII letter. XML allows it, but the element only matches if
			/// the document's bytes decode, under its declared encoding, to exactly the same
			/// character.
			/// </summary>
			private string regiãoEscola;
			private string concelho;
			private string distrito;
			private string agrupamentoOuEscolaNaoAgrupada;
			private string escola;
			private string codEscola;
			private string modalidadeOuProgramaEnsino;
			private string tipoCursoCiclo;
			private string anoTipo;
			private string turma;
			private string linguaEstrangeira5Ano;
			private string linguaEstrangeira7Ano;
			/// <summary>
			/// Kept under this spelling both in the field and in its element name, so input must
			/// use "LinguaEstangeiraIC10Ano" to fill it.
			/// </summary>
			private string linguaEstangeiraIC10Ano;
			private string transitouDeAno;
			private string alteracaoDePercurso;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NivelEnsino")]
			public string NivelEnsino { get { return nivelEnsino; } set { nivelEnsino = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "RegiãoEscola")]
			public string RegiãoEscola { get { return regiãoEscola; } set { regiãoEscola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Concelho")]
			public string Concelho { get { return concelho; } set { concelho = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Distrito")]
			public string Distrito { get { return distrito; } set { distrito = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AgrupamentoOuEscolaNaoAgrupada")]
			public string AgrupamentoOuEscolaNaoAgrupada { get { return agrupamentoOuEscolaNaoAgrupada; } set { agrupamentoOuEscolaNaoAgrupada = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Escola")]
			public string Escola { get { return escola; } set { escola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "CodEscola")]
			public string CodEscola { get { return codEscola; } set { codEscola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ModalidadeOuProgramaEnsino")]
			public string ModalidadeOuProgramaEnsino { get { return modalidadeOuProgramaEnsino; } set { modalidadeOuProgramaEnsino = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TipoCursoCiclo")]
			public string TipoCursoCiclo { get { return tipoCursoCiclo; } set { tipoCursoCiclo = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AnoTipo")]
			public string AnoTipo { get { return anoTipo; } set { anoTipo = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Turma")]
			public string Turma { get { return turma; } set { turma = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LinguaEstrangeira5Ano")]
			public string LinguaEstrangeira5Ano { get { return linguaEstrangeira5Ano; } set { linguaEstrangeira5Ano = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LinguaEstrangeira7Ano")]
			public string LinguaEstrangeira7Ano { get { return linguaEstrangeira7Ano; } set { linguaEstrangeira7Ano = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "LinguaEstangeiraIC10Ano")]
			public string LinguaEstangeiraIC10Ano { get { return linguaEstangeiraIC10Ano; } set { linguaEstangeiraIC10Ano = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TransitouDeAno")]
			public string TransitouDeAno { get { return transitouDeAno; } set { transitouDeAno = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AlteracaoDePercurso")]
			public string AlteracaoDePercurso { get { return alteracaoDePercurso; } set { alteracaoDePercurso = value; } }

			/// <summary>
			/// A public field rather than a property with a backing field. XmlSerializer reads and
			/// writes public fields the same way, so it takes part in serialization like its
			/// neighbours.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute(ElementName = "MotivoTransferencia")]
			public string MotivoTransferencia;
		}

		/// <summary>
		/// The current enrolment year's extra data: an equivalence process flag, the
		/// overdue-subjects lists and the Itinerante value.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "AnoDeMatricula")]
		public class AnoDeMatricula
		{
			private string processoEquivalencia;
			/// <summary>
			/// Null when the input has no DisciplinasEmAtrasoTipoDeInscricao element. Check it
			/// before reaching the three lists inside.
			/// </summary>
			private ProxyXML2024.DisciplinasEmAtrasoTipoDeInscricao disciplinasEmAtrasoTipoDeInscricao;
			private string itinerante;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ProcessoEquivalencia")]
			public string ProcessoEquivalencia { get { return processoEquivalencia; } set { processoEquivalencia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DisciplinasEmAtrasoTipoDeInscricao")]
			public ProxyXML2024.DisciplinasEmAtrasoTipoDeInscricao DisciplinasEmAtrasoTipoDeInscricao { get { return disciplinasEmAtrasoTipoDeInscricao; } set { disciplinasEmAtrasoTipoDeInscricao = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Itinerante")]
			public string Itinerante { get { return itinerante; } set { itinerante = value; } }
		}

		/// <summary>
		/// Medical section with two text fields. Its ContactoEmergencia is independent of the one
		/// on Aluno.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "InformacaoMedica")]
		public class InformacaoMedica
		{
			private string temVacinasEmDia;
			private string contactoEmergencia;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TemVacinasEmDia")]
			public string TemVacinasEmDia { get { return temVacinasEmDia; } set { temVacinasEmDia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "ContactoEmergencia")]
			public string ContactoEmergencia { get { return contactoEmergencia; } set { contactoEmergencia = value; } }
		}

		/// <summary>
		/// Household and support information. NecessEspecificas here is a separate field from
		/// Aluno.NecessidadesEspecificas, and the two can disagree.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "InformacaoAdicional")]
		public class InformacaoAdicional
		{
			private string habilitacoesLiterariasPai;
			private string habilitacoesLiterariasMae;
			private string temComputador;
			private string temTituloTransporte;
			private string temAcessoInternet;
			private string necessEspecificas;
			/// <summary>
			/// RecebeAbonoFamilia and EscalaoAbonoFamilia are separate strings, so a bracket can be
			/// present even when the receive flag says no.
			/// </summary>
			private string recebeAbonoFamilia;
			private string escalaoAbonoFamilia;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "HabilitacoesLiterariasPai")]
			public string HabilitacoesLiterariasPai { get { return habilitacoesLiterariasPai; } set { habilitacoesLiterariasPai = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "HabilitacoesLiterariasMae")]
			public string HabilitacoesLiterariasMae { get { return habilitacoesLiterariasMae; } set { habilitacoesLiterariasMae = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TemComputador")]
			public string TemComputador { get { return temComputador; } set { temComputador = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TemTituloTransporte")]
			public string TemTituloTransporte { get { return temTituloTransporte; } set { temTituloTransporte = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TemAcessoInternet")]
			public string TemAcessoInternet { get { return temAcessoInternet; } set { temAcessoInternet = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "NecessEspecificas")]
			public string NecessEspecificas { get { return necessEspecificas; } set { necessEspecificas = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "RecebeAbonoFamilia")]
			public string RecebeAbonoFamilia { get { return recebeAbonoFamilia; } set { recebeAbonoFamilia = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "EscalaoAbonoFamilia")]
			public string EscalaoAbonoFamilia { get { return escalaoAbonoFamilia; } set { escalaoAbonoFamilia = value; } }
		}

		/// <summary>
		/// One enrolment record. Single sections become one child element each, while Escola and
		/// MatriculaT become repeated sibling elements, and any section absent from the input stays
		/// null.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "Matricula")]
		public class Matricula
		{
			/// <summary>
			/// IdMatricula is plain text; the code does not enforce uniqueness across a
			/// ListaMatriculas.
			/// </summary>
			private string idMatricula;
			private string codAgrupamento;
			private ProxyXML2024.Aluno aluno;
			private ProxyXML2024.EncarregadoEducacao encarregadoEducacao;
			/// <summary>
			/// Flattened like the lists above, so each school choice is a direct &lt;Escola&gt;
			/// child of &lt;Matricula&gt;. The array follows document order, and code reading it
			/// should allow for no choices being present.
			/// </summary>
			private ProxyXML2024.Escola[] escola;
			private ProxyXML2024.AnoAnterior anoAnterior;
			private ProxyXML2024.AnoDeMatricula anoDeMatricula;
			private ProxyXML2024.InformacaoMedica informacaoMedica;
			private ProxyXML2024.InformacaoAdicional informacaoAdicional;
			/// <summary>
			/// Estado is free text; the code defines no set of allowed states.
			/// </summary>
			private string estado;
			/// <summary>
			/// Entries here are MatriculaT, which carry every Matricula member, including their own
			/// MatriculaT array. Nesting can therefore go to any depth the input has, and code that
			/// walks it must recurse or use a stack.
			/// </summary>
			private ProxyXML2024.MatriculaT[] matriculaT;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "IdMatricula")]
			public string IdMatricula { get { return idMatricula; } set { idMatricula = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "CodAgrupamento")]
			public string CodAgrupamento { get { return codAgrupamento; } set { codAgrupamento = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Aluno")]
			public ProxyXML2024.Aluno Aluno { get { return aluno; } set { aluno = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "EncarregadoEducacao")]
			public ProxyXML2024.EncarregadoEducacao EncarregadoEducacao { get { return encarregadoEducacao; } set { encarregadoEducacao = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Escola")]
			public ProxyXML2024.Escola[] Escola { get { return escola; } set { escola = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AnoAnterior")]
			public ProxyXML2024.AnoAnterior AnoAnterior { get { return anoAnterior; } set { anoAnterior = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "AnoDeMatricula")]
			public ProxyXML2024.AnoDeMatricula AnoDeMatricula { get { return anoDeMatricula; } set { anoDeMatricula = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "InformacaoMedica")]
			public ProxyXML2024.InformacaoMedica InformacaoMedica { get { return informacaoMedica; } set { informacaoMedica = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "InformacaoAdicional")]
			public ProxyXML2024.InformacaoAdicional InformacaoAdicional { get { return informacaoAdicional; } set { informacaoAdicional = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Estado")]
			public string Estado { get { return estado; } set { estado = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "MatriculaT")]
			public ProxyXML2024.MatriculaT[] MatriculaT { get { return matriculaT; } set { matriculaT = value; } }
		}

		/// <summary>
		/// Differs from Matricula only in type and root name; it adds no members. As a nested
		/// element it is written as &lt;MatriculaT&gt; with the same children as &lt;Matricula&gt;,
		/// because the name comes from the property attribute on Matricula.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "MatriculaT")]
		public class MatriculaT : ProxyXML2024.Matricula
		{
		}

		/// <summary>
		/// The document root and the type to build a serializer on, e.g. new
		/// XmlSerializer(typeof(ProxyXML2024.ListaMatriculas)). A document whose root is not
		/// ListaMatriculas in no namespace is rejected when read.
		/// </summary>
		[System.Xml.Serialization.XmlRootAttribute(ElementName = "ListaMatriculas")]
		public class ListaMatriculas
		{
			/// <summary>
			/// DataExtracao is kept as the raw text; no date format is required.
			/// </summary>
			private string dataExtracao;
			/// <summary>
			/// The only non-string value. Text that is not a valid integer makes deserialization
			/// throw, and a missing element leaves it at 0. It is never compared with the array:
			/// TotalMatriculas 3 with two &lt;Matricula&gt; elements still gives two entries.
			/// </summary>
			private int totalMatriculas;
			/// <summary>
			/// Each &lt;Matricula&gt; child becomes one entry, in document order. Code that
			/// iterates it should handle an absent or empty array before using Length.
			/// </summary>
			private ProxyXML2024.Matricula[] matricula;

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "DataExtracao")]
			public string DataExtracao { get { return dataExtracao; } set { dataExtracao = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "TotalMatriculas")]
			public int TotalMatriculas { get { return totalMatriculas; } set { totalMatriculas = value; } }

			[System.Xml.Serialization.XmlElementAttribute(ElementName = "Matricula")]
			public ProxyXML2024.Matricula[] Matricula { get { return matricula; } set { matricula = value; } }
		}
	}
}
