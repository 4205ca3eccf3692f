/*
 * Defines plain data classes that XmlSerializer maps to and from an enrollment export document.
 * The root is ListaMatriculas, which holds repeated Matricula records. Each Matricula nests one
 * Aluno, one EncarregadoEducacao, a list of Escola entries, one InformacaoMedica and one
 * InformacaoAdicional. Every class is only private fields behind public get/set properties tagged
 * with XmlElement, so the element names in the attributes, not the C# names, decide what the XML
 * must look like. On reading, the serializer builds the object graph from the root down, and on
 * writing it walks the same graph; no property validates, converts or links values to each other.
 */
using System.Xml;
using System.Xml.Serialization;

namespace AlvaBex.CentralMatriculas
{
    /// <summary>
    /// Holds no state or behavior of its own and only groups the nested serializable types, so
    /// callers name them as ProxyXML2019.Matricula and so on. A serializer built for
    /// ListaMatriculas reaches every other nested type through its properties.
    /// </summary>
    public class ProxyXML2019
    {
        /// <summary>
        /// XmlRoot only takes effect when Aluno is itself the object handed to the serializer.
        /// Inside a Matricula, the element name comes from the XmlElement on Matricula.Aluno, so
        /// renaming the element means changing both attributes together.
        /// </summary>
        [XmlRoot(ElementName = "Aluno")]
        public class Aluno
        {
            /// <summary>
            /// Every Aluno member is a string, so the serializer copies element text without
            /// parsing it. A missing element leaves the property null, and a null property is left
            /// out entirely when writing rather than written as an empty element.
            /// </summary>
            private string nomeProprio;
            [XmlElement(ElementName = "NomeProprio")]
            public string NomeProprio
            {
                get
                {
                    return nomeProprio;
                }
                // The setters store whatever they receive, including null, so any trimming or
                // format check has to happen in the code that fills or reads these objects.
                set
                {
                    nomeProprio = value;
                }
            }
            private string apelido;
            [XmlElement(ElementName = "Apelido")]
            public string Apelido
            {
                get
                {
                    return apelido;
                }
                set
                {
                    apelido = value;
                }
            }
            private string sexo;
            [XmlElement(ElementName = "Sexo")]
            public string Sexo
            {
                get
                {
                    return sexo;
                }
                set
                {
                    sexo = value;
                }
            }
            /// <summary>
            /// Kept as a string, so no date format is enforced: the serializer round-trips the
            /// original text, and converting it to a DateTime in the right format is left to
            /// callers. A malformed date therefore never makes deserialization fail here.
            /// </summary>
            private string dataNascimento;
            [XmlElement(ElementName = "DataNascimento")]
            public string DataNascimento
            {
                get
                {
                    return dataNascimento;
                }
                set
                {
                    dataNascimento = value;
                }
            }
            private string foto;
            [XmlElement(ElementName = "Foto")]
            public string Foto
            {
                get
                {
                    return foto;
                }
                set
                {
                    foto = value;
                }
            }
            private string naturalidadePais;
            [XmlElement(ElementName = "NaturalidadePais")]
            public string NaturalidadePais
            {
                get
                {
                    return naturalidadePais;
                }
                set
                {
                    naturalidadePais = value;
                }
            }
            private string nacionalidade;
            [XmlElement(ElementName = "Nacionalidade")]
            public string Nacionalidade
            {
                get
                {
                    return nacionalidade;
                }
                set
                {
                    nacionalidade = value;
                }
            }
            private string localPostal;
            [XmlElement(ElementName = "LocalPostal")]
            public string LocalPostal
            {
                get
                {
                    return localPostal;
                }
                set
                {
                    localPostal = value;
                }
            }
            /// <summary>
            /// Cp4 and Cp3 are separate elements, and nothing here joins them or checks them
            /// against each other, so any value combining both must be built by the caller.
            /// </summary>
            private string cp4;
            [XmlElement(ElementName = "Cp4")]
            public string Cp4
            {
                get
                {
                    return cp4;
                }
                set
                {
                    cp4 = value;
                }
            }
            private string cp3;
            [XmlElement(ElementName = "Cp3")]
            public string Cp3
            {
                get
                {
                    return cp3;
                }
                set
                {
                    cp3 = value;
                }
            }
            private string codigoDiCoLocalidadeResidencia;
            [XmlElement(ElementName = "CodigoDiCoLocalidadeResidencia")]
            public string CodigoDiCoLocalidadeResidencia
            {
                get
                {
                    return codigoDiCoLocalidadeResidencia;
                }
                set
                {
                    codigoDiCoLocalidadeResidencia = value;
                }
            }
            private string morada;
            [XmlElement(ElementName = "Morada")]
            public string Morada
            {
                get
                {
                    return morada;
                }
                set
                {
                    morada = value;
                }
            }
            /// <summary>
            /// Here TipoDoc is a string, while EncarregadoEducacao.TipoDoc is an int. The same
            /// element name accepts any text under Aluno but must hold a whole number under
            /// EncarregadoEducacao, so shared code cannot treat the two alike.
            /// </summary>
            private string tipoDoc;
            [XmlElement(ElementName = "TipoDoc")]
            public string TipoDoc
            {
                get
                {
                    return tipoDoc;
                }
                set
                {
                    tipoDoc = value;
                }
            }
            private string numDoc;
            [XmlElement(ElementName = "NumDoc")]
            public string NumDoc
            {
                get
                {
                    return numDoc;
                }
                set
                {
                    numDoc = value;
                }
            }
            private string numSns;
            [XmlElement(ElementName = "NumSns")]
            public string NumSns
            {
                get
                {
                    return numSns;
                }
                set
                {
                    numSns = value;
                }
            }
            private string numNiss;
            [XmlElement(ElementName = "NumNiss")]
            public string NumNiss
            {
                get
                {
                    return numNiss;
                }
                set
                {
                    numNiss = value;
                }
            }
            private string numNif;
            [XmlElement(ElementName = "NumNif")]
            public string NumNif
            {
                get
                {
                    return numNif;
                }
                set
                {
                    numNif = value;
                }
            }
            private string contactoEmergencia;
            [XmlElement(ElementName = "ContactoEmergencia")]
            public string ContactoEmergencia
            {
                get
                {
                    return contactoEmergencia;
                }
                set
                {
                    contactoEmergencia = value;
                }
            }
        }

        /// <summary>
        /// Mirrors many Aluno fields but uses different element names for the address part:
        /// LocalPostalResidencia, Cp4Residencia, Cp3Residencia and MoradaResidencia versus
        /// LocalPostal, Cp4, Cp3 and Morada. Only CodigoDiCoLocalidadeResidencia keeps the same
        /// name, so code copying between the two classes cannot rely on matching names.
        /// </summary>
        [XmlRoot(ElementName = "EncarregadoEducacao")]
        public class EncarregadoEducacao
        {
            /// <summary>
            /// As an int, Parentesco is parsed with XML Schema integer rules: empty or non-numeric
            /// text makes Deserialize throw an InvalidOperationException. A missing element leaves
            /// it at 0, so 0 cannot be told apart from absence.
            /// </summary>
            private int parentesco;
            [XmlElement(ElementName = "Parentesco")]
            public int Parentesco
            {
                get
                {
                    return parentesco;
                }
                set
                {
                    parentesco = value;
                }
            }
            private string nomeProprio;
            [XmlElement(ElementName = "NomeProprio")]
            public string NomeProprio
            {
                get
                {
                    return nomeProprio;
                }
                set
                {
                    nomeProprio = value;
                }
            }
            private string apelido;
            [XmlElement(ElementName = "Apelido")]
            public string Apelido
            {
                get
                {
                    return apelido;
                }
                set
                {
                    apelido = value;
                }
            }
            private string sexo;
            [XmlElement(ElementName = "Sexo")]
            public string Sexo
            {
                get
                {
                    return sexo;
                }
                set
                {
                    sexo = value;
                }
            }
            private string dataNascimento;
            [XmlElement(ElementName = "DataNascimento")]
            public string DataNascimento
            {
                get
                {
                    return dataNascimento;
                }
                set
                {
                    dataNascimento = value;
                }
            }
            private string naturalidadePais;
            [XmlElement(ElementName = "NaturalidadePais")]
            public string NaturalidadePais
            {
                get
                {
                    return naturalidadePais;
                }
                set
                {
                    naturalidadePais = value;
                }
            }
            private string nacionalidade;
            [XmlElement(ElementName = "Nacionalidade")]
            public string Nacionalidade
            {
                get
                {
                    return nacionalidade;
                }
                set
                {
                    nacionalidade = value;
                }
            }
            private string localPostalResidencia;
            [XmlElement(ElementName = "LocalPostalResidencia")]
            public string LocalPostalResidencia
            {
                get
                {
                    return localPostalResidencia;
                }
                set
                {
                    localPostalResidencia = value;
                }
            }
            private string cp4Residencia;
            [XmlElement(ElementName = "Cp4Residencia")]
            public string Cp4Residencia
            {
                get
                {
                    return cp4Residencia;
                }
                set
                {
                    cp4Residencia = value;
                }
            }
            private string cp3Residencia;
            [XmlElement(ElementName = "Cp3Residencia")]
            public string Cp3Residencia
            {
                get
                {
                    return cp3Residencia;
                }
                set
                {
                    cp3Residencia = value;
                }
            }
            private string codigoDiCoLocalidadeResidencia;
            [XmlElement(ElementName = "CodigoDiCoLocalidadeResidencia")]
            public string CodigoDiCoLocalidadeResidencia
            {
                get
                {
                    return codigoDiCoLocalidadeResidencia;
                }
                set
                {
                    codigoDiCoLocalidadeResidencia = value;
                }
            }
            private string moradaResidencia;
            [XmlElement(ElementName = "MoradaResidencia")]
            public string MoradaResidencia
            {
                get
                {
                    return moradaResidencia;
                }
                set
                {
                    moradaResidencia = value;
                }
            }
            /// <summary>
            /// Like Parentesco, this int is always written on output, even when never set, as a
            /// TipoDoc element holding 0. Consumers of the produced XML therefore see 0 rather than
            /// a missing element.
            /// </summary>
            private int tipoDoc;
            [XmlElement(ElementName = "TipoDoc")]
            public int TipoDoc
            {
                get
                {
                    return tipoDoc;
                }
                set
                {
                    tipoDoc = value;
                }
            }
            private string numDoc;
            [XmlElement(ElementName = "NumDoc")]
            public string NumDoc
            {
                get
                {
                    return numDoc;
                }
                set
                {
                    numDoc = value;
                }
            }
            private string profissao;
            [XmlElement(ElementName = "Profissao")]
            public string Profissao
            {
                get
                {
                    return profissao;
                }
                set
                {
                    profissao = value;
                }
            }
            private string situacaoEmprego;
            [XmlElement(ElementName = "SituacaoEmprego")]
            public string SituacaoEmprego
            {
                get
                {
                    return situacaoEmprego;
                }
                set
                {
                    situacaoEmprego = value;
                }
            }
            private string formacaoAcademica;
            [XmlElement(ElementName = "FormacaoAcademica")]
            public string FormacaoAcademica
            {
                get
                {
                    return formacaoAcademica;
                }
                set
                {
                    formacaoAcademica = value;
                }
            }
            private string telfFixo;
            [XmlElement(ElementName = "TelfFixo")]
            public string TelfFixo
            {
                get
                {
                    return telfFixo;
                }
                set
                {
                    telfFixo = value;
                }
            }
        }

        /// <summary>
        /// Appears as zero or more Escola elements directly inside each Matricula, one object per
        /// element, with no wrapper element around them. This is because Matricula.Escola is an
        /// array marked with XmlElement rather than XmlArray.
        /// </summary>
        [XmlRoot(ElementName = "Escola")]
        public class Escola
        {
            /// <summary>
            /// Preferencia is a number carried by each entry. The array keeps document order, and
            /// nothing here sorts by Preferencia or checks that values are unique, so code picking
            /// an entry by preference must search or sort on its own.
            /// </summary>
            private int preferencia;
            [XmlElement(ElementName = "Preferencia")]
            public int Preferencia
            {
                get
                {
                    return preferencia;
                }
                set
                {
                    preferencia = value;
                }
            }
            private string anoEscolaridade;
            [XmlElement(ElementName = "AnoEscolaridade")]
            public string AnoEscolaridade
            {
                get
                {
                    return anoEscolaridade;
                }
                set
                {
                    anoEscolaridade = value;
                }
            }
            /// <summary>
            /// Boolean elements accept only the XML Schema forms true, false, 1 and 0, and other
            /// spellings such as True make deserialization throw. When writing, the serializer
            /// always emits lowercase true or false.
            /// </summary>
            private bool colocado;
            [XmlElement(ElementName = "Colocado")]
            public bool Colocado
            {
                get
                {
                    return colocado;
                }
                set
                {
                    colocado = value;
                }
            }
            private string nomeEscola;
            [XmlElement(ElementName = "NomeEscola")]
            public string NomeEscola
            {
                get
                {
                    return nomeEscola;
                }
                set
                {
                    nomeEscola = value;
                }
            }
            /// <summary>
            /// CodEscola is an int, so leading zeros in the source text are lost on reading and not
            /// restored on writing; for example, 0123 is read as 123 and written back as 123.
            /// </summary>
            private int codEscola;
            [XmlElement(ElementName = "CodEscola")]
            public int CodEscola
            {
                get
                {
                    return codEscola;
                }
                set
                {
                    codEscola = value;
                }
            }
            private bool temIrmaosAFrequentar;
            [XmlElement(ElementName = "TemIrmaosAFrequentar")]
            public bool TemIrmaosAFrequentar
            {
                get
                {
                    return temIrmaosAFrequentar;
                }
                set
                {
                    temIrmaosAFrequentar = value;
                }
            }
        }

        /// <summary>
        /// When the InformacaoMedica element is missing, Matricula.InformacaoMedica stays null, so
        /// check it before reading TemVacinasEmDia. When only TemVacinasEmDia is missing, it reads
        /// as false, indistinguishable from an explicit false.
        /// </summary>
        [XmlRoot(ElementName = "InformacaoMedica")]
        public class InformacaoMedica
        {
            private bool temVacinasEmDia;
            [XmlElement(ElementName = "TemVacinasEmDia")]
            public bool TemVacinasEmDia
            {
                get
                {
                    return temVacinasEmDia;
                }
                set
                {
                    temVacinasEmDia = value;
                }
            }
            private string contactoCasoDeEmergencia;
            [XmlElement(ElementName = "ContactoCasoDeEmergencia")]
            public string ContactoCasoDeEmergencia
            {
                get
                {
                    return contactoCasoDeEmergencia;
                }
                set
                {
                    contactoCasoDeEmergencia = value;
                }
            }
        }

        /// <summary>
        /// All flags in this class default to false when their element is absent, so after reading,
        /// an absent answer and an explicit false look the same.
        /// </summary>
        [XmlRoot(ElementName = "InformacaoAdicional")]
        public class InformacaoAdicional
        {
            private bool temComputador;
            [XmlElement(ElementName = "TemComputador")]
            public bool TemComputador
            {
                get
                {
                    return temComputador;
                }
                set
                {
                    temComputador = value;
                }
            }
            private bool temAcessoInternet;
            [XmlElement(ElementName = "TemAcessoInternet")]
            public bool TemAcessoInternet
            {
                get
                {
                    return temAcessoInternet;
                }
                set
                {
                    temAcessoInternet = value;
                }
            }
            private bool necessEducativasEspeciais;
            [XmlElement(ElementName = "NecessEducativasEspeciais")]
            public bool NecessEducativasEspeciais
            {
                get
                {
                    return necessEducativasEspeciais;
                }
                set
                {
                    necessEducativasEspeciais = value;
                }
            }
            private bool recebeAbonoFamilia;
            [XmlElement(ElementName = "RecebeAbonoFamilia")]
            public bool RecebeAbonoFamilia
            {
                get
                {
                    return recebeAbonoFamilia;
                }
                set
                {
                    recebeAbonoFamilia = value;
                }
            }
            /// <summary>
            /// EscalaoAbonoFamilia is free text, and its relation to RecebeAbonoFamilia is not
            /// enforced: either can be set without the other. A consumer must decide how to treat a
            /// value that is present while the flag is false.
            /// </summary>
            private string escalaoAbonoFamilia;
            [XmlElement(ElementName = "EscalaoAbonoFamilia")]
            public string EscalaoAbonoFamilia
            {
                get
                {
                    return escalaoAbonoFamilia;
                }
                set
                {
                    escalaoAbonoFamilia = value;
                }
            }
            private bool frequentaReligiaoEMoral;
            [XmlElement(ElementName = "FrequentaReligiaoEMoral")]
            public bool FrequentaReligiaoEMoral
            {
                get
                {
                    return frequentaReligiaoEMoral;
                }
                set
                {
                    frequentaReligiaoEMoral = value;
                }
            }
        }

        /// <summary>
        /// Ties one enrollment record together through separate object references. A Matricula
        /// built in code starts with Aluno, EncarregadoEducacao, Escola, InformacaoMedica and
        /// InformacaoAdicional all null, and any that stay null are simply omitted when written.
        /// </summary>
        [XmlRoot(ElementName = "Matricula")]
        public class Matricula
        {
            /// <summary>
            /// IdMatricula is an int while CodAgrupamento is a string, so only IdMatricula must be
            /// numeric in the XML. A non-numeric IdMatricula makes the whole document fail to
            /// deserialize, not just this record.
            /// </summary>
            private int idMatricula;
            [XmlElement(ElementName = "IdMatricula")]
            public int IdMatricula
            {
                get
                {
                    return idMatricula;
                }
                set
                {
                    idMatricula = value;
                }
            }
            private string codAgrupamento;
            [XmlElement(ElementName = "CodAgrupamento")]
            public string CodAgrupamento
            {
                get
                {
                    return codAgrupamento;
                }
                set
                {
                    codAgrupamento = value;
                }
            }
            private Aluno aluno;
            [XmlElement(ElementName = "Aluno")]
            public Aluno Aluno
            {
                get
                {
                    return aluno;
                }
                set
                {
                    aluno = value;
                }
            }
            private EncarregadoEducacao encarregadoEducacao;
            [XmlElement(ElementName = "EncarregadoEducacao")]
            public EncarregadoEducacao EncarregadoEducacao
            {
                get
                {
                    return encarregadoEducacao;
                }
                set
                {
                    encarregadoEducacao = value;
                }
            }
            /// <summary>
            /// Each Escola element under a Matricula becomes one item of this array, in document
            /// order. When serializing, every item is written as its own Escola element, and a null
            /// array writes none, so code reading this property should allow for null.
            /// </summary>
            private Escola[] escola;
            [XmlElement(ElementName = "Escola")]
            public Escola[] Escola
            {
                get
                {
                    return escola;
                }
                set
                {
                    escola = value;
                }
            }
            private InformacaoMedica informacaoMedica;
            [XmlElement(ElementName = "InformacaoMedica")]
            public InformacaoMedica InformacaoMedica
            {
                get
                {
                    return informacaoMedica;
                }
                set
                {
                    informacaoMedica = value;
                }
            }
            private InformacaoAdicional informacaoAdicional;
            [XmlElement(ElementName = "InformacaoAdicional")]
            public InformacaoAdicional InformacaoAdicional
            {
                get
                {
                    return informacaoAdicional;
                }
                set
                {
                    informacaoAdicional = value;
                }
            }
            /// <summary>
            /// Estado is unrestricted text, and nothing here limits it to a fixed set of values.
            /// </summary>
            private string estado;
            [XmlElement(ElementName = "Estado")]
            public string Estado
            {
                get
                {
                    return estado;
                }
                set
                {
                    estado = value;
                }
            }
        }

        /// <summary>
        /// Passed to a serializer as typeof(ProxyXML2019.ListaMatriculas), this type expects a root
        /// element named ListaMatriculas in no XML namespace, since no attribute gives a Namespace.
        /// A root that declares a default xmlns would not match, and Deserialize would throw.
        /// </summary>
        [XmlRoot(ElementName = "ListaMatriculas")]
        public class ListaMatriculas
        {
            /// <summary>
            /// Like the other dates, DataExtracao is a raw string with no parsing or format check.
            /// </summary>
            private string dataExtracao;
            [XmlElement(ElementName = "DataExtracao")]
            public string DataExtracao
            {
                get
                {
                    return dataExtracao;
                }
                set
                {
                    dataExtracao = value;
                }
            }
            /// <summary>
            /// TotalMatriculas is read from its own element and is neither derived from nor
            /// compared with Matricula.Length, so the two can disagree. For example, a document
            /// stating 5 with three Matricula elements deserializes without complaint into
            /// TotalMatriculas 5 and an array of 3.
            /// </summary>
            private int totalMatriculas;
            [XmlElement(ElementName = "TotalMatriculas")]
            public int TotalMatriculas
            {
                get
                {
                    return totalMatriculas;
                }
                set
                {
                    totalMatriculas = value;
                }
            }
            /// <summary>
            /// Holds the repeated Matricula elements that sit directly under the root, with no
            /// wrapper element. When building a document in code, this array and TotalMatriculas
            /// must be set separately to keep them in step.
            /// </summary>
            private Matricula[] matricula;
            [XmlElement(ElementName = "Matricula")]
            public Matricula[] Matricula
            {
                get
                {
                    return matricula;
                }
                set
                {
                    matricula = value;
                }
            }
        }
    }
}
