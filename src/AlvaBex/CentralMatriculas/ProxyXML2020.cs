/*
 * Maps an XML list of enrollment records to plain objects through System.Xml.Serialization, so
 * that XmlSerializer can read such a document into objects or write the objects back out.
 * ListaMatriculas is the top of the tree: it holds a flat run of Matricula records. Each Matricula
 * holds one Aluno, one EncarregadoEducacao, a list of Escola choices and the previous-year,
 * enrollment-year, medical and additional blocks. Every property is a plain get/set over a private
 * field with no checks, so the classes hold no logic and share no state. The XmlElement names
 * alone decide which tag fills which member. On serialization, members are written in declaration
 * order and null references are left out.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AlvaBex.CentralMatriculas
{
    /// <summary>
    /// Groups the record types as nested public classes, so callers reach them as
    /// ProxyXML2020.Matricula, ProxyXML2020.Aluno and so on. An XmlSerializer is built for one of
    /// the nested types, usually ListaMatriculas, not for this outer class, which has no members of
    /// its own.
    /// </summary>
    public class ProxyXML2020
    {
        /// <summary>
        /// The empty constructor keeps a public parameterless constructor available; an instance
        /// carries no data.
        /// </summary>
        public ProxyXML2020()
        { }


        /// <summary>
        /// Root type for a whole document. The XmlRoot name applies only when the serializer is
        /// created for this type, so the document's outermost tag must be exactly ListaMatriculas,
        /// because XML names are case-sensitive.
        /// </summary>
        [XmlRoot(ElementName = "ListaMatriculas")]
        public class ListaMatriculas
        {
            /// <summary>
            /// Kept as text, so whatever date format the document uses is stored unchanged; code
            /// that needs to compare or sort by it must parse it first.
            /// </summary>
            private string _DataExtracao;
            /// <summary>
            /// Filled from the document's own count and never compared with Matricula.Length, so
            /// the two can differ. A missing element leaves 0, and text that is not an integer
            /// makes deserialization throw.
            /// </summary>
            private int _TotalMatriculas;
            /// <summary>
            /// Null until the deserializer meets at least one Matricula element, so readers should
            /// check for null before taking Length or looping.
            /// </summary>
            private Matricula[] _Matricula;

            /// <summary>
            /// Plain pass-through; no parsing or trimming takes place, so whitespace inside the
            /// element is kept.
            /// </summary>
            [XmlElement(ElementName = "DataExtracao")]
            public string DataExtracao
            {
                get { return this._DataExtracao; }
                set { this._DataExtracao = value; }
            }

            /// <summary>
            /// When serializing, the current value is always written because int cannot be null,
            /// even if nothing set it and it is still 0.
            /// </summary>
            [XmlElement(ElementName = "TotalMatriculas")]
            public int TotalMatriculas
            {
                get { return this._TotalMatriculas; }
                set { this._TotalMatriculas = value; }
            }

            /// <summary>
            /// Because XmlElement sits on an array with no XmlArray wrapper, records appear as
            /// sibling Matricula tags directly under ListaMatriculas. For example, three
            /// consecutive Matricula elements deserialize into an array of Length 3 in document
            /// order, and serializing that array writes the same three sibling tags back.
            /// </summary>
            [XmlElement(ElementName = "Matricula")]
            public Matricula[] Matricula
            {
                get { return this._Matricula; }
                set { this._Matricula = value; }
            }
        }


        /// <summary>
        /// Details of a family member attached to an Aluno through its FiliacaoMenor property. The
        /// XmlRoot here matters only if a serializer is built for this type directly; when nested,
        /// the parent's XmlElement name decides the tag.
        /// </summary>
        [XmlRoot(ElementName = "FiliacaoMenor")]
        public class FiliacaoMenor
        {
            /// <summary>
            /// Every member is a string, so an empty tag such as &lt;NumDoc/&gt; yields an empty
            /// string, while an absent tag leaves null; code reading these values must treat both
            /// cases.
            /// </summary>
            private string _Parentesco;
            private string _NomeCompleto;
            /// <summary>
            /// Stored as raw text, not DateTime, so an unexpected format is accepted silently and
            /// only surfaces when some consumer parses it.
            /// </summary>
            private string _DataNascimento;
            private string _TipoDoc;
            /// <summary>
            /// Held as a string, so any leading zeros or letters in the number survive a read and
            /// write unchanged.
            /// </summary>
            private string _NumDoc;
            private string _NivelEnsino;
            private string _NomeEscola;
            /// <summary>
            /// The school code is a string for the same reason: its text is kept as written,
            /// including leading zeros, and compared as text.
            /// </summary>
            private string _CodEscola;
            private string _NumeroAluno;

            /// <summary>
            /// Element names here repeat tags used in other types (NomeEscola, CodEscola, TipoDoc);
            /// each type maps its own tags independently, so the same tag name in different parents
            /// causes no clash.
            /// </summary>
            [XmlElement(ElementName = "Parentesco")]
            public string Parentesco
            {
                get { return this._Parentesco; }
                set { this._Parentesco = value; }
            }

            [XmlElement(ElementName = "NomeCompleto")]
            public string NomeCompleto
            {
                get { return this._NomeCompleto; }
                set { this._NomeCompleto = value; }
            }

            [XmlElement(ElementName = "DataNascimento")]
            public string DataNascimento
            {
                get { return this._DataNascimento; }
                set { this._DataNascimento = value; }
            }

            [XmlElement(ElementName = "TipoDoc")]
            public string TipoDoc
            {
                get { return this._TipoDoc; }
                set { this._TipoDoc = value; }
            }

            [XmlElement(ElementName = "NumDoc")]
            public string NumDoc
            {
                get { return this._NumDoc; }
                set { this._NumDoc = value; }
            }

            [XmlElement(ElementName = "NivelEnsino")]
            public string NivelEnsino
            {
                get { return this._NivelEnsino; }
                set { this._NivelEnsino = value; }
            }

            [XmlElement(ElementName = "NomeEscola")]
            public string NomeEscola
            {
                get { return this._NomeEscola; }
                set { this._NomeEscola = value; }
            }

            [XmlElement(ElementName = "CodEscola")]
            public string CodEscola
            {
                get { return this._CodEscola; }
                set { this._CodEscola = value; }
            }

            /// <summary>
            /// The last member of this type, so on serialization NumeroAluno is written after
            /// CodEscola, following declaration order.
            /// </summary>
            [XmlElement(ElementName = "NumeroAluno")]
            public string NumeroAluno
            {
                get { return this._NumeroAluno; }
                set { this._NumeroAluno = value; }
            }
        }


        /// <summary>
        /// The student's full record. It has about forty string members and one nested
        /// FiliacaoMenor object, all filled independently; no member depends on another, and none
        /// is required by the code.
        /// </summary>
        [XmlRoot(ElementName = "Aluno")]
        public class Aluno
        {
            /// <summary>
            /// Names are split into a given-name part and a family-name part; nothing here joins
            /// them, so display code must concatenate NomeProprio and Apelido itself.
            /// </summary>
            private string _NomeProprio;
            private string _Apelido;
            private string _Sexo;
            /// <summary>
            /// Text only, like every date in this file; comparing two such values as strings gives
            /// correct order only if both use the same fixed-width, year-first layout.
            /// </summary>
            private string _DataNascimento;
            /// <summary>
            /// Whatever text the Foto element holds is stored as one string with no decoding, so
            /// large content is held whole in memory.
            /// </summary>
            private string _Foto;
            private string _Naturalidade;
            private string _Nacionalidade;
            private string _LocalPostal;
            /// <summary>
            /// Cp4 and Cp3 are separate strings; keeping them as text preserves leading zeros that
            /// an integer would drop.
            /// </summary>
            private string _Cp4;
            private string _Cp3;
            private string _Morada;
            private string _ConcelhoMorada;
            private string _DistritoMorada;
            /// <summary>
            /// The Adicional members repeat the main address set under distinct tag names, so a
            /// record can carry two addresses side by side; either set may be null when its tags
            /// are absent.
            /// </summary>
            private string _LocalPostalAdicional;
            private string _Cp4Adicional;
            private string _Cp3Adicional;
            private string _MoradaAdicional;
            private string _ConcelhoMoradaAdicional;
            private string _DistritoMoradaAdicional;
            /// <summary>
            /// The student's TipoDoc is a string, unlike the guardian's TipoDoc, which is an int,
            /// so the same tag name accepts free text here but only integer text there.
            /// </summary>
            private string _TipoDoc;
            private string _NumDoc;
            private string _DataValidadeDoc;
            /// <summary>
            /// Several identifier numbers are kept as strings, which keeps their exact text and
            /// lets an empty tag deserialize without error.
            /// </summary>
            private string _NumSns;
            private string _NumNif;
            private string _NumNiss;
            /// <summary>
            /// These need-and-limitation flags are strings rather than bool, so any text value such
            /// as a word or a code is accepted and consumers compare it as text.
            /// </summary>
            private string _NecessidadesEspecificas;
            private string _Pei;
            private string _LimitacoesVisuais;
            private string _LimitacoesAuditivas;
            private string _LimitacoesFala;
            /// <summary>
            /// The relationship and description of the guardian are stored on the student record,
            /// separate from the EncarregadoEducacao object; nothing here keeps the two consistent.
            /// </summary>
            private string _TipoRelacaoEE;
            private string _CaraterizacaoEE;
            private string _NumSeguro;
            private string _Seguradora;
            /// <summary>
            /// The student's emergency contact is distinct from InformacaoMedica.ContactoEmergencia
            /// on the same Matricula; the document may fill either, both or neither.
            /// </summary>
            private string _ContactoEmergencia;
            private string _Telefone;
            private string _Email;
            private string _EmailSecundario;
            /// <summary>
            /// A text flag kept apart from the FiliacaoMenor object below; the code does not
            /// require one to match the other, so a reader should not assume FiliacaoMenor is
            /// non-null when this flag is set.
            /// </summary>
            private string _FilhoPaisMenores;
            /// <summary>
            /// A single nested object, not a list, so if the document repeats the FiliacaoMenor
            /// tag, only one instance ends up here.
            /// </summary>
            private FiliacaoMenor _FiliacaoMenor;

            [XmlElement(ElementName = "NomeProprio")]
            public string NomeProprio
            {
                get { return this._NomeProprio; }
                set { this._NomeProprio = value; }
            }

            [XmlElement(ElementName = "Apelido")]
            public string Apelido
            {
                get { return this._Apelido; }
                set { this._Apelido = value; }
            }

            [XmlElement(ElementName = "Sexo")]
            public string Sexo
            {
                get { return this._Sexo; }
                set { this._Sexo = value; }
            }

            [XmlElement(ElementName = "DataNascimento")]
            public string DataNascimento
            {
                get { return this._DataNascimento; }
                set { this._DataNascimento = value; }
            }

            /// <summary>
            /// Serializing a null Foto leaves the element out entirely rather than writing an empty
            /// tag.
            /// </summary>
            [XmlElement(ElementName = "Foto")]
            public string Foto
            {
                get { return this._Foto; }
                set { this._Foto = value; }
            }

            [XmlElement(ElementName = "Naturalidade")]
            public string Naturalidade
            {
                get { return this._Naturalidade; }
                set { this._Naturalidade = value; }
            }

            [XmlElement(ElementName = "Nacionalidade")]
            public string Nacionalidade
            {
                get { return this._Nacionalidade; }
                set { this._Nacionalidade = value; }
            }

            [XmlElement(ElementName = "LocalPostal")]
            public string LocalPostal
            {
                get { return this._LocalPostal; }
                set { this._LocalPostal = value; }
            }

            [XmlElement(ElementName = "Cp4")]
            public string Cp4
            {
                get { return this._Cp4; }
                set { this._Cp4 = value; }
            }

            [XmlElement(ElementName = "Cp3")]
            public string Cp3
            {
                get { return this._Cp3; }
                set { this._Cp3 = value; }
            }

            [XmlElement(ElementName = "Morada")]
            public string Morada
            {
                get { return this._Morada; }
                set { this._Morada = value; }
            }

            [XmlElement(ElementName = "ConcelhoMorada")]
            public string ConcelhoMorada
            {
                get { return this._ConcelhoMorada; }
                set { this._ConcelhoMorada = value; }
            }

            [XmlElement(ElementName = "DistritoMorada")]
            public string DistritoMorada
            {
                get { return this._DistritoMorada; }
                set { this._DistritoMorada = value; }
            }

            [XmlElement(ElementName = "LocalPostalAdicional")]
            public string LocalPostalAdicional
            {
                get { return this._LocalPostalAdicional; }
                set { this._LocalPostalAdicional = value; }
            }

            [XmlElement(ElementName = "Cp4Adicional")]
            public string Cp4Adicional
            {
                get { return this._Cp4Adicional; }
                set { this._Cp4Adicional = value; }
            }

            [XmlElement(ElementName = "Cp3Adicional")]
            public string Cp3Adicional
            {
                get { return this._Cp3Adicional; }
                set { this._Cp3Adicional = value; }
            }

            [XmlElement(ElementName = "MoradaAdicional")]
            public string MoradaAdicional
            {
                get { return this._MoradaAdicional; }
                set { this._MoradaAdicional = value; }
            }

            [XmlElement(ElementName = "ConcelhoMoradaAdicional")]
            public string ConcelhoMoradaAdicional
            {
                get { return this._ConcelhoMoradaAdicional; }
                set { this._ConcelhoMoradaAdicional = value; }
            }

            [XmlElement(ElementName = "DistritoMoradaAdicional")]
            public string DistritoMoradaAdicional
            {
                get { return this._DistritoMoradaAdicional; }
                set { this._DistritoMoradaAdicional = value; }
            }

            /// <summary>
            /// Maps the TipoDoc tag as a string; an empty &lt;TipoDoc/&gt; becomes an empty string
            /// instead of failing.
            /// </summary>
            [XmlElement(ElementName = "TipoDoc")]
            public string TipoDoc
            {
                get { return this._TipoDoc; }
                set { this._TipoDoc = value; }
            }

            [XmlElement(ElementName = "NumDoc")]
            public string NumDoc
            {
                get { return this._NumDoc; }
                set { this._NumDoc = value; }
            }

            [XmlElement(ElementName = "DataValidadeDoc")]
            public string DataValidadeDoc
            {
                get { return this._DataValidadeDoc; }
                set { this._DataValidadeDoc = value; }
            }

            [XmlElement(ElementName = "NumSns")]
            public string NumSns
            {
                get { return this._NumSns; }
                set { this._NumSns = value; }
            }

            [XmlElement(ElementName = "NumNif")]
            public string NumNif
            {
                get { return this._NumNif; }
                set { this._NumNif = value; }
            }

            [XmlElement(ElementName = "NumNiss")]
            public string NumNiss
            {
                get { return this._NumNiss; }
                set { this._NumNiss = value; }
            }

            [XmlElement(ElementName = "NecessidadesEspecificas")]
            public string NecessidadesEspecificas
            {
                get { return this._NecessidadesEspecificas; }
                set { this._NecessidadesEspecificas = value; }
            }

            [XmlElement(ElementName = "Pei")]
            public string Pei
            {
                get { return this._Pei; }
                set { this._Pei = value; }
            }

            [XmlElement(ElementName = "LimitacoesVisuais")]
            public string LimitacoesVisuais
            {
                get { return this._LimitacoesVisuais; }
                set { this._LimitacoesVisuais = value; }
            }

            [XmlElement(ElementName = "LimitacoesAuditivas")]
            public string LimitacoesAuditivas
            {
                get { return this._LimitacoesAuditivas; }
                set { this._LimitacoesAuditivas = value; }
            }

            [XmlElement(ElementName = "LimitacoesFala")]
            public string LimitacoesFala
            {
                get { return this._LimitacoesFala; }
                set { this._LimitacoesFala = value; }
            }

            [XmlElement(ElementName = "TipoRelacaoEE")]
            public string TipoRelacaoEE
            {
                get { return this._TipoRelacaoEE; }
                set { this._TipoRelacaoEE = value; }
            }

            [XmlElement(ElementName = "CaraterizacaoEE")]
            public string CaraterizacaoEE
            {
                get { return this._CaraterizacaoEE; }
                set { this._CaraterizacaoEE = value; }
            }

            [XmlElement(ElementName = "NumSeguro")]
            public string NumSeguro
            {
                get { return this._NumSeguro; }
                set { this._NumSeguro = value; }
            }

            [XmlElement(ElementName = "Seguradora")]
            public string Seguradora
            {
                get { return this._Seguradora; }
                set { this._Seguradora = value; }
            }

            [XmlElement(ElementName = "ContactoEmergencia")]
            public string ContactoEmergencia
            {
                get { return this._ContactoEmergencia; }
                set { this._ContactoEmergencia = value; }
            }

            [XmlElement(ElementName = "Telefone")]
            public string Telefone
            {
                get { return this._Telefone; }
                set { this._Telefone = value; }
            }

            [XmlElement(ElementName = "Email")]
            public string Email
            {
                get { return this._Email; }
                set { this._Email = value; }
            }

            [XmlElement(ElementName = "EmailSecundario")]
            public string EmailSecundario
            {
                get { return this._EmailSecundario; }
                set { this._EmailSecundario = value; }
            }

            [XmlElement(ElementName = "FilhoPaisMenores")]
            public string FilhoPaisMenores
            {
                get { return this._FilhoPaisMenores; }
                set { this._FilhoPaisMenores = value; }
            }

            /// <summary>
            /// Null when the element is absent. When it is present, the deserializer builds a new
            /// FiliacaoMenor and fills its members from the child tags.
            /// </summary>
            [XmlElement(ElementName = "FiliacaoMenor")]
            public FiliacaoMenor FiliacaoMenor
            {
                get { return this._FiliacaoMenor; }
                set { this._FiliacaoMenor = value; }
            }
        }

        /// <summary>
        /// The guardian's record, parallel to Aluno but with residence and professional addresses
        /// and employment fields; all members are strings except TipoDoc.
        /// </summary>
        [XmlRoot(ElementName = "EncarregadoEducacao")]
        public class EncarregadoEducacao
        {
            private string _NomeProprio;
            private string _Apelido;
            private string _Sexo;
            private string _DataNascimento;
            private string _Naturalidade;
            private string _Nacionalidade;
            /// <summary>
            /// The residence address members carry a Residencia suffix, while the next two keep the
            /// plain ConcelhoMorada and DistritoMorada names that Aluno also uses; each tag must be
            /// matched exactly as written.
            /// </summary>
            private string _LocalPostalResidencia;
            private string _Cp4Residencia;
            private string _Cp3Residencia;
            private string _MoradaResidencia;
            private string _ConcelhoMorada;
            private string _DistritoMorada;
            /// <summary>
            /// A second address block for the workplace, mapped to its own tags so it never mixes
            /// with the residence fields.
            /// </summary>
            private string _LocalPostalProfissional;
            private string _Cp4Profissional;
            private string _Cp3Profissional;
            private string _MoradaProfissional;
            private string _ConcelhoMoradaProfissional;
            private string _DistritoMoradaProfissional;
            /// <summary>
            /// An int, so the tag must contain integer text. An absent tag leaves 0, and an empty
            /// or non-numeric tag makes the whole deserialization throw rather than skipping this
            /// one field.
            /// </summary>
            private int _TipoDoc;
            private string _NumDoc;
            private string _NumNif;
            private string _NumNiss;
            /// <summary>
            /// Kept as a string like the other identifier numbers, so an absent tag is
            /// distinguishable (null) from one present but empty.
            /// </summary>
            private string _NumCga;
            private string _Profissao;
            private string _SituacaoEmprego;
            private string _FormacaoAcademica;
            /// <summary>
            /// Three phone numbers kept as separate strings; they are not normalized, so spaces or
            /// country prefixes stay as given.
            /// </summary>
            private string _TelfFixo;
            private string _Telemovel;
            private string _TelfEmprego;
            private string _Email;
            private string _EmailSecundario;

            [XmlElement(ElementName = "NomeProprio")]
            public string NomeProprio
            {
                get { return this._NomeProprio; }
                set { this._NomeProprio = value; }
            }

            [XmlElement(ElementName = "Apelido")]
            public string Apelido
            {
                get { return this._Apelido; }
                set { this._Apelido = value; }
            }

            [XmlElement(ElementName = "Sexo")]
            public string Sexo
            {
                get { return this._Sexo; }
                set { this._Sexo = value; }
            }

            [XmlElement(ElementName = "DataNascimento")]
            public string DataNascimento
            {
                get { return this._DataNascimento; }
                set { this._DataNascimento = value; }
            }

            [XmlElement(ElementName = "Naturalidade")]
            public string Naturalidade
            {
                get { return this._Naturalidade; }
                set { this._Naturalidade = value; }
            }

            [XmlElement(ElementName = "Nacionalidade")]
            public string Nacionalidade
            {
                get { return this._Nacionalidade; }
                set { this._Nacionalidade = value; }
            }

            [XmlElement(ElementName = "LocalPostalResidencia")]
            public string LocalPostalResidencia
            {
                get { return this._LocalPostalResidencia; }
                set { this._LocalPostalResidencia = value; }
            }

            [XmlElement(ElementName = "Cp4Residencia")]
            public string Cp4Residencia
            {
                get { return this._Cp4Residencia; }
                set { this._Cp4Residencia = value; }
            }

            [XmlElement(ElementName = "Cp3Residencia")]
            public string Cp3Residencia
            {
                get { return this._Cp3Residencia; }
                set { this._Cp3Residencia = value; }
            }

            [XmlElement(ElementName = "MoradaResidencia")]
            public string MoradaResidencia
            {
                get { return this._MoradaResidencia; }
                set { this._MoradaResidencia = value; }
            }

            [XmlElement(ElementName = "ConcelhoMorada")]
            public string ConcelhoMorada
            {
                get { return this._ConcelhoMorada; }
                set { this._ConcelhoMorada = value; }
            }

            [XmlElement(ElementName = "DistritoMorada")]
            public string DistritoMorada
            {
                get { return this._DistritoMorada; }
                set { this._DistritoMorada = value; }
            }

            [XmlElement(ElementName = "LocalPostalProfissional")]
            public string LocalPostalProfissional
            {
                get { return this._LocalPostalProfissional; }
                set { this._LocalPostalProfissional = value; }
            }

            [XmlElement(ElementName = "Cp4Profissional")]
            public string Cp4Profissional
            {
                get { return this._Cp4Profissional; }
                set { this._Cp4Profissional = value; }
            }

            [XmlElement(ElementName = "Cp3Profissional")]
            public string Cp3Profissional
            {
                get { return this._Cp3Profissional; }
                set { this._Cp3Profissional = value; }
            }

            [XmlElement(ElementName = "MoradaProfissional")]
            public string MoradaProfissional
            {
                get { return this._MoradaProfissional; }
                set { this._MoradaProfissional = value; }
            }

            [XmlElement(ElementName = "ConcelhoMoradaProfissional")]
            public string ConcelhoMoradaProfissional
            {
                get { return this._ConcelhoMoradaProfissional; }
                set { this._ConcelhoMoradaProfissional = value; }
            }

            [XmlElement(ElementName = "DistritoMoradaProfissional")]
            public string DistritoMoradaProfissional
            {
                get { return this._DistritoMoradaProfissional; }
                set { this._DistritoMoradaProfissional = value; }
            }

            /// <summary>
            /// Because the type is int, serialization always writes this tag, and 0 is written when
            /// nothing was set; unlike the string members, it cannot be omitted by leaving it null.
            /// </summary>
            [XmlElement(ElementName = "TipoDoc")]
            public int TipoDoc
            {
                get { return this._TipoDoc; }
                set { this._TipoDoc = value; }
            }

            [XmlElement(ElementName = "NumDoc")]
            public string NumDoc
            {
                get { return this._NumDoc; }
                set { this._NumDoc = value; }
            }

            [XmlElement(ElementName = "NumNif")]
            public string NumNif
            {
                get { return this._NumNif; }
                set { this._NumNif = value; }
            }

            [XmlElement(ElementName = "NumNiss")]
            public string NumNiss
            {
                get { return this._NumNiss; }
                set { this._NumNiss = value; }
            }

            [XmlElement(ElementName = "NumCga")]
            public string NumCga
            {
                get { return this._NumCga; }
                set { this._NumCga = value; }
            }

            [XmlElement(ElementName = "Profissao")]
            public string Profissao
            {
                get { return this._Profissao; }
                set { this._Profissao = value; }
            }

            [XmlElement(ElementName = "SituacaoEmprego")]
            public string SituacaoEmprego
            {
                get { return this._SituacaoEmprego; }
                set { this._SituacaoEmprego = value; }
            }

            [XmlElement(ElementName = "FormacaoAcademica")]
            public string FormacaoAcademica
            {
                get { return this._FormacaoAcademica; }
                set { this._FormacaoAcademica = value; }
            }

            [XmlElement(ElementName = "TelfFixo")]
            public string TelfFixo
            {
                get { return this._TelfFixo; }
                set { this._TelfFixo = value; }
            }

            [XmlElement(ElementName = "Telemovel")]
            public string Telemovel
            {
                get { return this._Telemovel; }
                set { this._Telemovel = value; }
            }

            [XmlElement(ElementName = "TelfEmprego")]
            public string TelfEmprego
            {
                get { return this._TelfEmprego; }
                set { this._TelfEmprego = value; }
            }

            [XmlElement(ElementName = "Email")]
            public string Email
            {
                get { return this._Email; }
                set { this._Email = value; }
            }

            [XmlElement(ElementName = "EmailSecundario")]
            public string EmailSecundario
            {
                get { return this._EmailSecundario; }
                set { this._EmailSecundario = value; }
            }
        }

        /// <summary>
        /// Wrapper for a variable number of Disciplina tags. Both Escola and EscolaComplementar
        /// reuse it.
        /// </summary>
        [XmlRoot(ElementName = "DisciplinasOpcao")]
        public class DisciplinasOpcao
        {
            /// <summary>
            /// Null until at least one Disciplina tag is read, so callers should check for null
            /// before counting.
            /// </summary>
            private List<string> _Disciplina;

            /// <summary>
            /// Flattened list:
            /// &lt;DisciplinasOpcao&gt;&lt;Disciplina&gt;A&lt;/Disciplina&gt;&lt;Disciplina&gt;B&lt;/Disciplina&gt;&lt;/DisciplinasOpcao&gt;
            /// yields a list of two strings, "A" then "B", in document order; duplicates are kept
            /// as separate entries.
            /// </summary>
            [XmlElement(ElementName = "Disciplina")]
            public List<string> Disciplina
            {
                get { return this._Disciplina; }
                set { this._Disciplina = value; }
            }
        }


        /// <summary>
        /// A secondary school choice nested inside Escola. It carries the course and language
        /// fields of Escola but no preference, placement or option members.
        /// </summary>
        [XmlRoot(ElementName = "EscolaComplementar")]
        public class EscolaComplementar
        {
            /// <summary>
            /// A string, so the school year text is not range-checked; any value is accepted.
            /// </summary>
            private string _AnoEscolaridade;
            private string _NomeEscola;
            private string _CodEscola;
            private string _TipoCurso;
            private string _Curso;
            private string _LinguaEstrangeira;
            private string _LinguaEstrangeiraAlternativa;
            /// <summary>
            /// Uses the same DisciplinasOpcao type as Escola, so the inner tag layout is identical
            /// in both places.
            /// </summary>
            private DisciplinasOpcao _DisciplinasOpcao;

            [XmlElement(ElementName = "AnoEscolaridade")]
            public string AnoEscolaridade
            {
                get { return this._AnoEscolaridade; }
                set { this._AnoEscolaridade = value; }
            }

            [XmlElement(ElementName = "NomeEscola")]
            public string NomeEscola
            {
                get { return this._NomeEscola; }
                set { this._NomeEscola = value; }
            }

            [XmlElement(ElementName = "CodEscola")]
            public string CodEscola
            {
                get { return this._CodEscola; }
                set { this._CodEscola = value; }
            }

            [XmlElement(ElementName = "TipoCurso")]
            public string TipoCurso
            {
                get { return this._TipoCurso; }
                set { this._TipoCurso = value; }
            }

            [XmlElement(ElementName = "Curso")]
            public string Curso
            {
                get { return this._Curso; }
                set { this._Curso = value; }
            }

            [XmlElement(ElementName = "LinguaEstrangeira")]
            public string LinguaEstrangeira
            {
                get { return this._LinguaEstrangeira; }
                set { this._LinguaEstrangeira = value; }
            }

            [XmlElement(ElementName = "LinguaEstrangeiraAlternativa")]
            public string LinguaEstrangeiraAlternativa
            {
                get { return this._LinguaEstrangeiraAlternativa; }
                set { this._LinguaEstrangeiraAlternativa = value; }
            }

            [XmlElement(ElementName = "DisciplinasOpcao")]
            public DisciplinasOpcao DisciplinasOpcao
            {
                get { return this._DisciplinasOpcao; }
                set { this._DisciplinasOpcao = value; }
            }
        }


        /// <summary>
        /// One school choice of the student. A Matricula holds several of these, ranked by
        /// Preferencia, and the Colocado flag marks placement.
        /// </summary>
        [XmlRoot(ElementName = "Escola")]
        public class Escola
        {
            /// <summary>
            /// An int: a missing tag leaves 0, and text that is not an integer makes
            /// deserialization throw. Nothing here checks that preferences within one Matricula are
            /// unique or consecutive.
            /// </summary>
            private int _Preferencia;
            private string _AnoEscolaridade;
            /// <summary>
            /// The two request dates are strings and independent; the code allows both, either or
            /// neither to be present.
            /// </summary>
            private string _DataPedidoAntecipacao;
            private string _DataPedidoAdiamento;
            /// <summary>
            /// A bool, so the tag text must be a valid XML Schema boolean: "true", "false", "1" or
            /// "0". Any other text, such as a word in another language, makes deserialization
            /// throw; an absent tag leaves false.
            /// </summary>
            private bool _Colocado;
            private string _NomeEscola;
            private string _CodEscola;
            private string _TipoCurso;
            private string _Curso;
            private string _LinguaEstrangeira;
            private string _LinguaEstrangeiraAlternativa;
            private DisciplinasOpcao _DisciplinasOpcao;
            private string _ModalidadeEnsino;
            private string _RegimeEnsino;
            private string _TemIrmaosAFrequentar;
            /// <summary>
            /// The element name is matched exactly as spelled here; a document tag spelled
            /// differently is ignored and the member stays null.
            /// </summary>
            private string _AnoEscolariadeTurma;
            private string _TipoMoradaSeriacao;
            /// <summary>
            /// The Aec flag and its three options are separate strings, not a list, so at most
            /// three options fit and empty slots stay null.
            /// </summary>
            private string _Aec;
            private string _AecOpcao1;
            private string _AecOpcao2;
            private string _AecOpcao3;
            /// <summary>
            /// The CAF and Aaaf flags are text; their values are not interpreted here.
            /// </summary>
            private string _CAF;
            private string _Aaaf;
            private string _FrequentaReligiaoEMoral;
            /// <summary>
            /// A nested object; when its tag is absent it stays null, so callers must check before
            /// reading its members.
            /// </summary>
            private EscolaComplementar _EscolaComplementar;

            /// <summary>
            /// Example: two Escola entries with &lt;Preferencia&gt;1&lt;/Preferencia&gt; and
            /// &lt;Preferencia&gt;2&lt;/Preferencia&gt; give 1 and 2; if one entry omits the tag,
            /// it gets 0, which sorts ahead of both.
            /// </summary>
            [XmlElement(ElementName = "Preferencia")]
            public int Preferencia
            {
                get { return this._Preferencia; }
                set { this._Preferencia = value; }
            }

            [XmlElement(ElementName = "AnoEscolaridade")]
            public string AnoEscolaridade
            {
                get { return this._AnoEscolaridade; }
                set { this._AnoEscolaridade = value; }
            }

            [XmlElement(ElementName = "DataPedidoAntecipacao")]
            public string DataPedidoAntecipacao
            {
                get { return this._DataPedidoAntecipacao; }
                set { this._DataPedidoAntecipacao = value; }
            }

            [XmlElement(ElementName = "DataPedidoAdiamento")]
            public string DataPedidoAdiamento
            {
                get { return this._DataPedidoAdiamento; }
                set { this._DataPedidoAdiamento = value; }
            }

            /// <summary>
            /// Serialization writes "true" or "false" for this member, and it is always written,
            /// even when it was never set.
            /// </summary>
            [XmlElement(ElementName = "Colocado")]
            public bool Colocado
            {
                get { return this._Colocado; }
                set { this._Colocado = value; }
            }

            [XmlElement(ElementName = "NomeEscola")]
            public string NomeEscola
            {
                get { return this._NomeEscola; }
                set { this._NomeEscola = value; }
            }

            [XmlElement(ElementName = "CodEscola")]
            public string CodEscola
            {
                get { return this._CodEscola; }
                set { this._CodEscola = value; }
            }

            [XmlElement(ElementName = "TipoCurso")]
            public string TipoCurso
            {
                get { return this._TipoCurso; }
                set { this._TipoCurso = value; }
            }

            [XmlElement(ElementName = "Curso")]
            public string Curso
            {
                get { return this._Curso; }
                set { this._Curso = value; }
            }

            [XmlElement(ElementName = "LinguaEstrangeira")]
            public string LinguaEstrangeira
            {
                get { return this._LinguaEstrangeira; }
                set { this._LinguaEstrangeira = value; }
            }

            [XmlElement(ElementName = "LinguaEstrangeiraAlternativa")]
            public string LinguaEstrangeiraAlternativa
            {
                get { return this._LinguaEstrangeiraAlternativa; }
                set { this._LinguaEstrangeiraAlternativa = value; }
            }

            /// <summary>
            /// A single DisciplinasOpcao object; its inner list holds the repeated Disciplina tags.
            /// </summary>
            [XmlElement(ElementName = "DisciplinasOpcao")]
            public DisciplinasOpcao DisciplinasOpcao
            {
                get { return this._DisciplinasOpcao; }
                set { this._DisciplinasOpcao = value; }
            }

            [XmlElement(ElementName = "ModalidadeEnsino")]
            public string ModalidadeEnsino
            {
                get { return this._ModalidadeEnsino; }
                set { this._ModalidadeEnsino = value; }
            }

            [XmlElement(ElementName = "RegimeEnsino")]
            public string RegimeEnsino
            {
                get { return this._RegimeEnsino; }
                set { this._RegimeEnsino = value; }
            }

            [XmlElement(ElementName = "TemIrmaosAFrequentar")]
            public string TemIrmaosAFrequentar
            {
                get { return this._TemIrmaosAFrequentar; }
                set { this._TemIrmaosAFrequentar = value; }
            }

            [XmlElement(ElementName = "AnoEscolariadeTurma")]
            public string AnoEscolariadeTurma
            {
                get { return this._AnoEscolariadeTurma; }
                set { this._AnoEscolariadeTurma = value; }
            }

            [XmlElement(ElementName = "TipoMoradaSeriacao")]
            public string TipoMoradaSeriacao
            {
                get { return this._TipoMoradaSeriacao; }
                set { this._TipoMoradaSeriacao = value; }
            }

            [XmlElement(ElementName = "Aec")]
            public string Aec
            {
                get { return this._Aec; }
                set { this._Aec = value; }
            }

            [XmlElement(ElementName = "AecOpcao1")]
            public string AecOpcao1
            {
                get { return this._AecOpcao1; }
                set { this._AecOpcao1 = value; }
            }

            [XmlElement(ElementName = "AecOpcao2")]
            public string AecOpcao2
            {
                get { return this._AecOpcao2; }
                set { this._AecOpcao2 = value; }
            }

            [XmlElement(ElementName = "AecOpcao3")]
            public string AecOpcao3
            {
                get { return this._AecOpcao3; }
                set { this._AecOpcao3 = value; }
            }

            [XmlElement(ElementName = "CAF")]
            public string CAF
            {
                get { return this._CAF; }
                set { this._CAF = value; }
            }

            [XmlElement(ElementName = "Aaaf")]
            public string Aaaf
            {
                get { return this._Aaaf; }
                set { this._Aaaf = value; }
            }

            [XmlElement(ElementName = "FrequentaReligiaoEMoral")]
            public string FrequentaReligiaoEMoral
            {
                get { return this._FrequentaReligiaoEMoral; }
                set { this._FrequentaReligiaoEMoral = value; }
            }

            [XmlElement(ElementName = "EscolaComplementar")]
            public EscolaComplementar EscolaComplementar
            {
                get { return this._EscolaComplementar; }
                set { this._EscolaComplementar = value; }
            }
        }


        /// <summary>
        /// The student's previous school year: where they studied, which course and year, the
        /// languages taken and whether they moved up. All members are strings.
        /// </summary>
        [XmlRoot(ElementName = "AnoAnterior")]
        public class AnoAnterior
        {
            private string _NivelEnsino;
            /// <summary>
            /// The identifier and element name contain a non-ASCII letter, and the tag in the
            /// document must match it character for character, including that letter, or the value
            /// is skipped.
            /// </summary>
            private string _RegiãoEscola;
            private string _Concelho;
            private string _Distrito;
            private string _AgrupamentoOuEscolaNaoAgrupada;
            /// <summary>
            /// Here Escola is a string holding a school name, unlike the Escola class, which is a
            /// full school choice; inside this type the property name takes precedence over the
            /// class name.
            /// </summary>
            private string _Escola;
            private string _CodEscola;
            private string _ModalidadeOuProgramaEnsino;
            private string _TipoCursoCiclo;
            private string _AnoTipo;
            private string _Turma;
            /// <summary>
            /// Three foreign-language members tied to different school years, each an independent
            /// string.
            /// </summary>
            private string _LinguaEstrangeira5Ano;
            private string _LinguaEstrangeira7Ano;
            private string _LinguaEstangeiraIC10Ano;
            private string _TransitouDeAno;
            private string _AlteracaoDePercurso;

            [XmlElement(ElementName = "NivelEnsino")]
            public string NivelEnsino
            {
                get { return this._NivelEnsino; }
                set { this._NivelEnsino = value; }
            }

            [XmlElement(ElementName = "RegiãoEscola")]
            public string RegiãoEscola
            {
                get { return this._RegiãoEscola; }
                set { this._RegiãoEscola = value; }
            }

            [XmlElement(ElementName = "Concelho")]
            public string Concelho
            {
                get { return this._Concelho; }
                set { this._Concelho = value; }
            }

            [XmlElement(ElementName = "Distrito")]
            public string Distrito
            {
                get { return this._Distrito; }
                set { this._Distrito = value; }
            }

            [XmlElement(ElementName = "AgrupamentoOuEscolaNaoAgrupada")]
            public string AgrupamentoOuEscolaNaoAgrupada
            {
                get { return this._AgrupamentoOuEscolaNaoAgrupada; }
                set { this._AgrupamentoOuEscolaNaoAgrupada = value; }
            }

            [XmlElement(ElementName = "Escola")]
            public string Escola
            {
                get { return this._Escola; }
                set { this._Escola = value; }
            }

            [XmlElement(ElementName = "CodEscola")]
            public string CodEscola
            {
                get { return this._CodEscola; }
                set { this._CodEscola = value; }
            }

            [XmlElement(ElementName = "ModalidadeOuProgramaEnsino")]
            public string ModalidadeOuProgramaEnsino
            {
                get { return this._ModalidadeOuProgramaEnsino; }
                set { this._ModalidadeOuProgramaEnsino = value; }
            }

            [XmlElement(ElementName = "TipoCursoCiclo")]
            public string TipoCursoCiclo
            {
                get { return this._TipoCursoCiclo; }
                set { this._TipoCursoCiclo = value; }
            }

            [XmlElement(ElementName = "AnoTipo")]
            public string AnoTipo
            {
                get { return this._AnoTipo; }
                set { this._AnoTipo = value; }
            }

            [XmlElement(ElementName = "Turma")]
            public string Turma
            {
                get { return this._Turma; }
                set { this._Turma = value; }
            }

            [XmlElement(ElementName = "LinguaEstrangeira5Ano")]
            public string LinguaEstrangeira5Ano
            {
                get { return this._LinguaEstrangeira5Ano; }
                set { this._LinguaEstrangeira5Ano = value; }
            }

            [XmlElement(ElementName = "LinguaEstrangeira7Ano")]
            public string LinguaEstrangeira7Ano
            {
                get { return this._LinguaEstrangeira7Ano; }
                set { this._LinguaEstrangeira7Ano = value; }
            }

            /// <summary>
            /// Matched only by this exact tag text, as written here.
            /// </summary>
            [XmlElement(ElementName = "LinguaEstangeiraIC10Ano")]
            public string LinguaEstangeiraIC10Ano
            {
                get { return this._LinguaEstangeiraIC10Ano; }
                set { this._LinguaEstangeiraIC10Ano = value; }
            }

            [XmlElement(ElementName = "TransitouDeAno")]
            public string TransitouDeAno
            {
                get { return this._TransitouDeAno; }
                set { this._TransitouDeAno = value; }
            }

            [XmlElement(ElementName = "AlteracaoDePercurso")]
            public string AlteracaoDePercurso
            {
                get { return this._AlteracaoDePercurso; }
                set { this._AlteracaoDePercurso = value; }
            }
        }


        /// <summary>
        /// Enrollment-year details. Its two nested types are declared further down the file, which
        /// C# allows because declaration order within a class does not matter.
        /// </summary>
        [XmlRoot(ElementName = "AnoDeMatricula")]
        public class AnoDeMatricula
        {
            private string _ProcessoEquivalencia;
            /// <summary>
            /// Null when the tag is absent; when present, it wraps a flat list of Disciplina tags.
            /// </summary>
            private DisciplinasComplementaresDePercurso _DisciplinasComplementaresDePercurso;
            /// <summary>
            /// Holds three parallel lists of lagging subjects; see the type itself for how their
            /// positions line up.
            /// </summary>
            private DisciplinasEmAtrasoTipoDeInscricao _DisciplinasEmAtrasoTipoDeInscricao;
            private string _Itinerante;

            [XmlElement(ElementName = "ProcessoEquivalencia")]
            public string ProcessoEquivalencia
            {
                get { return this._ProcessoEquivalencia; }
                set { this._ProcessoEquivalencia = value; }
            }

            [XmlElement(ElementName = "DisciplinasComplementaresDePercurso")]
            public DisciplinasComplementaresDePercurso DisciplinasComplementaresDePercurso
            {
                get { return this._DisciplinasComplementaresDePercurso; }
                set { this._DisciplinasComplementaresDePercurso = value; }
            }

            [XmlElement(ElementName = "DisciplinasEmAtrasoTipoDeInscricao")]
            public DisciplinasEmAtrasoTipoDeInscricao DisciplinasEmAtrasoTipoDeInscricao
            {
                get { return this._DisciplinasEmAtrasoTipoDeInscricao; }
                set { this._DisciplinasEmAtrasoTipoDeInscricao = value; }
            }

            [XmlElement(ElementName = "Itinerante")]
            public string Itinerante
            {
                get { return this._Itinerante; }
                set { this._Itinerante = value; }
            }
        }

        /// <summary>
        /// A small medical block: both members are strings and may each be null.
        /// </summary>
        [XmlRoot(ElementName = "InformacaoMedica")]
        public class InformacaoMedica
        {
            private string _TemVacinasEmDia;
            /// <summary>
            /// Separate from Aluno.ContactoEmergencia; the two are read from different tags and
            /// never copied into each other.
            /// </summary>
            private string _ContactoEmergencia;

            [XmlElement(ElementName = "TemVacinasEmDia")]
            public string TemVacinasEmDia
            {
                get { return this._TemVacinasEmDia; }
                set { this._TemVacinasEmDia = value; }
            }

            [XmlElement(ElementName = "ContactoEmergencia")]
            public string ContactoEmergencia
            {
                get { return this._ContactoEmergencia; }
                set { this._ContactoEmergencia = value; }
            }
        }


        /// <summary>
        /// Household and support data. Every member is a string, so yes/no answers and levels are
        /// kept as the document writes them.
        /// </summary>
        [XmlRoot(ElementName = "InformacaoAdicional")]
        public class InformacaoAdicional
        {
            private string _HabilitacoesLiterariasPai;
            private string _HabilitacoesLiterariasMae;
            private string _TemComputador;
            private string _TemTituloTransporte;
            private string _TemAcessoInternet;
            /// <summary>
            /// NecessEspecificas is a different tag from Aluno.NecessidadesEspecificas; the two are
            /// filled independently.
            /// </summary>
            private string _NecessEspecificas;
            private string _RecebeAbonoFamilia;
            /// <summary>
            /// The level is text, not a number, so sorting or comparing levels requires parsing
            /// first.
            /// </summary>
            private string _EscalaoAbonoFamilia;

            [XmlElement(ElementName = "HabilitacoesLiterariasPai")]
            public string HabilitacoesLiterariasPai
            {
                get { return this._HabilitacoesLiterariasPai; }
                set { this._HabilitacoesLiterariasPai = value; }
            }

            [XmlElement(ElementName = "HabilitacoesLiterariasMae")]
            public string HabilitacoesLiterariasMae
            {
                get { return this._HabilitacoesLiterariasMae; }
                set { this._HabilitacoesLiterariasMae = value; }
            }

            [XmlElement(ElementName = "TemComputador")]
            public string TemComputador
            {
                get { return this._TemComputador; }
                set { this._TemComputador = value; }
            }

            [XmlElement(ElementName = "TemTituloTransporte")]
            public string TemTituloTransporte
            {
                get { return this._TemTituloTransporte; }
                set { this._TemTituloTransporte = value; }
            }

            [XmlElement(ElementName = "TemAcessoInternet")]
            public string TemAcessoInternet
            {
                get { return this._TemAcessoInternet; }
                set { this._TemAcessoInternet = value; }
            }

            [XmlElement(ElementName = "NecessEspecificas")]
            public string NecessEspecificas
            {
                get { return this._NecessEspecificas; }
                set { this._NecessEspecificas = value; }
            }

            [XmlElement(ElementName = "RecebeAbonoFamilia")]
            public string RecebeAbonoFamilia
            {
                get { return this._RecebeAbonoFamilia; }
                set { this._RecebeAbonoFamilia = value; }
            }

            [XmlElement(ElementName = "EscalaoAbonoFamilia")]
            public string EscalaoAbonoFamilia
            {
                get { return this._EscalaoAbonoFamilia; }
                set { this._EscalaoAbonoFamilia = value; }
            }
        }


        /// <summary>
        /// One enrollment record: the central type, which ties together the student, the guardian,
        /// the school choices and the per-year blocks. Each child object is null when its tag is
        /// absent.
        /// </summary>
        [XmlRoot(ElementName = "Matricula")]
        public class Matricula
        {
            /// <summary>
            /// An int: a missing tag leaves 0, so two records without IdMatricula would share the
            /// same id; nothing here checks that ids are unique.
            /// </summary>
            private int _IdMatricula;
            /// <summary>
            /// Kept as text, so any leading zeros in the code survive.
            /// </summary>
            private string _CodAgrupamento;
            private Aluno _Aluno;
            private EncarregadoEducacao _EncarregadoEducacao;
            /// <summary>
            /// A List rather than an array; like the array in ListaMatriculas, its entries come
            /// from flattened sibling tags.
            /// </summary>
            private List<Escola> _Escola;
            private AnoAnterior _AnoAnterior;
            private AnoDeMatricula _AnoDeMatricula;
            private InformacaoMedica _InformacaoMedica;
            private InformacaoAdicional _InformacaoAdicional;
            /// <summary>
            /// The state is free text; the code does not limit it to a fixed set of values.
            /// </summary>
            private string _Estado;

            [XmlElement(ElementName = "IdMatricula")]
            public int IdMatricula
            {
                get { return this._IdMatricula; }
                set { this._IdMatricula = value; }
            }

            [XmlElement(ElementName = "CodAgrupamento")]
            public string CodAgrupamento
            {
                get { return this._CodAgrupamento; }
                set { this._CodAgrupamento = value; }
            }

            [XmlElement(ElementName = "Aluno")]
            public Aluno Aluno
            {
                get { return this._Aluno; }
                set { this._Aluno = value; }
            }

            [XmlElement(ElementName = "EncarregadoEducacao")]
            public EncarregadoEducacao EncarregadoEducacao
            {
                get { return this._EncarregadoEducacao; }
                set { this._EncarregadoEducacao = value; }
            }

            /// <summary>
            /// Because XmlElement sits on the list, the Escola tags appear directly inside
            /// Matricula with no wrapper. For example,
            /// &lt;Matricula&gt;&lt;Escola&gt;…&lt;/Escola&gt;&lt;Escola&gt;…&lt;/Escola&gt;&lt;/Matricula&gt;
            /// yields Count 2 in document order, and serializing writes them back as siblings.
            /// </summary>
            [XmlElement(ElementName = "Escola")]
            public List<Escola> Escola
            {
                get { return this._Escola; }
                set { this._Escola = value; }
            }

            [XmlElement(ElementName = "AnoAnterior")]
            public AnoAnterior AnoAnterior
            {
                get { return this._AnoAnterior; }
                set { this._AnoAnterior = value; }
            }

            [XmlElement(ElementName = "AnoDeMatricula")]
            public AnoDeMatricula AnoDeMatricula
            {
                get { return this._AnoDeMatricula; }
                set { this._AnoDeMatricula = value; }
            }

            [XmlElement(ElementName = "InformacaoMedica")]
            public InformacaoMedica InformacaoMedica
            {
                get { return this._InformacaoMedica; }
                set { this._InformacaoMedica = value; }
            }

            [XmlElement(ElementName = "InformacaoAdicional")]
            public InformacaoAdicional InformacaoAdicional
            {
                get { return this._InformacaoAdicional; }
                set { this._InformacaoAdicional = value; }
            }

            [XmlElement(ElementName = "Estado")]
            public string Estado
            {
                get { return this._Estado; }
                set { this._Estado = value; }
            }
        }


        /// <summary>
        /// Lagging subjects held as three flat lists rather than as one list of records. The
        /// deserializer appends each tag to its own list by name, so pairing Disciplina[i] with
        /// Ano[i] and TipoInscricao[i] depends only on each list keeping document order.
        /// </summary>
        [XmlRoot(ElementName = "DisciplinasEmAtrasoTipoDeInscricao")]
        public class DisciplinasEmAtrasoTipoDeInscricao
        {
            /// <summary>
            /// If one subject omits its Ano tag, the Ano list ends up shorter and every later
            /// position pairs with the wrong subject; the code does not check that the three lists
            /// have equal counts.
            /// </summary>
            private List<string> _Disciplina;
            private List<string> _Ano;
            private List<string> _TipoInscricao;

            /// <summary>
            /// On serialization, all Disciplina tags are written first, then all Ano tags, then all
            /// TipoInscricao tags, following declaration order. So input that interleaves them per
            /// subject is written back grouped by tag, with positions unchanged.
            /// </summary>
            [XmlElement(ElementName = "Disciplina")]
            public List<string> Disciplina
            {
                get { return this._Disciplina; }
                set { this._Disciplina = value; }
            }

            [XmlElement(ElementName = "Ano")]
            public List<string> Ano
            {
                get { return this._Ano; }
                set { this._Ano = value; }
            }

            [XmlElement(ElementName = "TipoInscricao")]
            public List<string> TipoInscricao
            {
                get { return this._TipoInscricao; }
                set { this._TipoInscricao = value; }
            }
        }


        /// <summary>
        /// Wrapper with a single flat list of Disciplina tags, laid out the same way as
        /// DisciplinasOpcao.
        /// </summary>
        [XmlRoot(ElementName = "DisciplinasComplementaresDePercurso")]
        public class DisciplinasComplementaresDePercurso
        {
            private List<string> _Disciplina;

            /// <summary>
            /// Each Disciplina tag becomes one list entry in order. Duplicates are kept, and an
            /// empty tag becomes an empty string entry rather than being skipped.
            /// </summary>
            [XmlElement(ElementName = "Disciplina")]
            public List<string> Disciplina
            {
                get { return this._Disciplina; }
                set { this._Disciplina = value; }
            }
        }
    }
}
