/*
 * Maps an XML document of Matricula records onto plain C# classes that
 * System.Xml.Serialization.XmlSerializer can read and write. ListaMatriculas is the document root:
 * it holds a count and the repeated Matricula elements, and each Matricula nests the per-person
 * and per-school classes below it. The classes hold no logic, so everything about the XML's shape
 * comes from the attributes and from the serializer's conventions. Optional value-type elements
 * use the XSpecified pattern, where a bool flag beside the value decides whether it is written.
 * MatriculaPai instead keeps its data in two parallel arrays that must stay in step.
 */
namespace qualavex.Dal {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Root type of the document; its XmlRoot attribute puts the root element in the declared
    /// namespace, while both members override Namespace with "", so the child elements are written
    /// and expected unqualified. Serializable allows runtime serialization as well, and
    /// DesignerCategory("code") stops design-time tools from opening the class in a visual
    /// designer.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://gepe.min.edu.pt/mnet/schemas/matricula/v1")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://gepe.min.edu.pt/mnet/schemas/matricula/v1", IsNullable=false)]
    public class ListaMatriculas {
        
        /// <summary>
        /// Kept apart from the array below and never compared with it, so a document whose count
        /// disagrees with the number of Matricula elements still reads without error; anything that
        /// relies on the count must check it against matriculaField.Length itself.
        /// </summary>
        private ushort totalMatriculasField;
        
        /// <summary>
        /// Filled by the serializer with one entry per Matricula element, in document order.
        /// </summary>
        private Matricula[] matriculaField;
        
        /// <summary>
        /// Being a ushort, the value must lie between 0 and 65535: a negative number or one above
        /// 65535 in the XML makes deserialization fail instead of wrapping around. A value type
        /// with no Specified partner is always written, so a list created without setting it emits
        /// 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="")]
        public ushort TotalMatriculas {
            get {
                return this.totalMatriculasField;
            }
            set {
                this.totalMatriculasField = value;
            }
        }
        
        /// <summary>
        /// XmlElement on an array flattens it, so there is no wrapper element: three records are
        /// written as three sibling Matricula elements directly under the root, and reading
        /// collects every such sibling back into the array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Matricula", Namespace="")]
        public Matricula[] Matricula {
            get {
                return this.matriculaField;
            }
            set {
                this.matriculaField = value;
            }
        }
    }
    
    /// <summary>
    /// AnonymousType keeps the serializer from treating this as a named schema type. The XmlRoot
    /// with an empty namespace only applies when a Matricula is serialized on its own; inside
    /// ListaMatriculas the element's name and namespace come from the XmlElement on the Matricula
    /// property instead.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Matricula {
        
        /// <summary>
        /// Plain int with no Specified flag, so it is always written; a record built without an id
        /// goes out as 0, not with the element left out.
        /// </summary>
        private int idMatriculaField;
        
        private string tipoField;
        
        private MatriculaAluno alunoField;
        
        private MatriculaEncarregadoEducacao encarregadoEducacaoField;
        
        private MatriculaPai paiField;
        
        private MatriculaMae maeField;
        
        private MatriculaEscola[] escolaField;
        
        private MatriculaInformacaoMedica informacaoMedicaField;
        
        private MatriculaInformacaoAdicional informacaoAdicionalField;
        
        /// <summary>
        /// Tipo, Estado and this text field are strings, so the serializer neither validates nor
        /// converts them, and a null value is simply not written.
        /// </summary>
        private string estadoField;
        
        /// <summary>
        /// Together with motivoPaiFieldSpecified this forms an optional byte element: the byte
        /// alone cannot express "absent", because its default of 0 is also a valid value.
        /// </summary>
        private byte motivoPaiField;
        
        private bool motivoPaiFieldSpecified;
        
        private byte motivoMaeField;
        
        private bool motivoMaeFieldSpecified;
        
        private string estaDelegadaNaUOField;
        
        /// <summary>
        /// Element name is taken from the property name because no XmlElement renames it; renaming
        /// a property here changes the XML it reads and writes.
        /// </summary>
        public int IdMatricula {
            get {
                return this.idMatriculaField;
            }
            set {
                this.idMatriculaField = value;
            }
        }
        
        public string Tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
        
        public MatriculaAluno Aluno {
            get {
                return this.alunoField;
            }
            set {
                this.alunoField = value;
            }
        }
        
        public MatriculaEncarregadoEducacao EncarregadoEducacao {
            get {
                return this.encarregadoEducacaoField;
            }
            set {
                this.encarregadoEducacaoField = value;
            }
        }
        
        public MatriculaPai Pai {
            get {
                return this.paiField;
            }
            set {
                this.paiField = value;
            }
        }
        
        public MatriculaMae Mae {
            get {
                return this.maeField;
            }
            set {
                this.maeField = value;
            }
        }
        
        /// <summary>
        /// Flattened like the root list, so a Matricula with two schools carries two sibling Escola
        /// elements and no wrapper; a null array writes no Escola element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Escola")]
        public MatriculaEscola[] Escola {
            get {
                return this.escolaField;
            }
            set {
                this.escolaField = value;
            }
        }
        
        public MatriculaInformacaoMedica InformacaoMedica {
            get {
                return this.informacaoMedicaField;
            }
            set {
                this.informacaoMedicaField = value;
            }
        }
        
        public MatriculaInformacaoAdicional InformacaoAdicional {
            get {
                return this.informacaoAdicionalField;
            }
            set {
                this.informacaoAdicionalField = value;
            }
        }
        
        public string Estado {
            get {
                return this.estadoField;
            }
            set {
                this.estadoField = value;
            }
        }
        
        /// <summary>
        /// MotivoPai reaches the XML only if MotivoPaiSpecified is true. Example: setting MotivoPai
        /// = 3 but leaving the flag false writes nothing, and on read the flag becomes true only
        /// when the element appeared.
        /// </summary>
        public byte MotivoPai {
            get {
                return this.motivoPaiField;
            }
            set {
                this.motivoPaiField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; the serializer links it to MotivoPai
        /// only by the "Specified" suffix on the name, so both names must be renamed together.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MotivoPaiSpecified {
            get {
                return this.motivoPaiFieldSpecified;
            }
            set {
                this.motivoPaiFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Same optional pattern as MotivoPai, governed by MotivoMaeSpecified below.
        /// </summary>
        public byte MotivoMae {
            get {
                return this.motivoMaeField;
            }
            set {
                this.motivoMaeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MotivoMaeSpecified {
            get {
                return this.motivoMaeFieldSpecified;
            }
            set {
                this.motivoMaeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The element name is the property name as written, so it must match the document's
        /// spelling and capitalisation exactly.
        /// </summary>
        public string EstaDelegadaNaUO {
            get {
                return this.estaDelegadaNaUOField;
            }
            set {
                this.estaDelegadaNaUOField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds the student's identity, address, document and contact data as one nested element of
    /// Matricula. Strings and ints here are written verbatim; only the members paired with a
    /// Specified flag can be omitted while holding a value type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class MatriculaAluno {
        
        private string nomeProprioField;
        
        private string apelidoField;
        
        private string sexoField;
        
        /// <summary>
        /// Dates are kept as text, so whatever format the document uses is passed through unchanged
        /// and unchecked; parsing is left to the caller.
        /// </summary>
        private string dataNascimentoField;
        
        private int naturalidadePaisField;
        
        private int nacionalidadeField;
        
        private string localPostalField;
        
        /// <summary>
        /// Both parts of the postal code are strings, so leading zeros survive a round trip, which
        /// an integer type would drop.
        /// </summary>
        private string cp3Field;
        
        private string cp4Field;
        
        private string codigoDiCoFreResidenciaField;
        
        private string moradaField;
        
        private string numPortaField;
        
        private string andarLadoField;
        
        private int tipoDocField;
        
        private string numDocField;
        
        private string dataValidadeDocField;
        
        private string numSnsField;
        
        /// <summary>
        /// A ulong accepts up to 20 digits but rejects negative numbers or any text that is not
        /// purely digits when the document is read; it is always written, as 0 when unset.
        /// </summary>
        private ulong numNissField;
        
        /// <summary>
        /// As an int this holds at most 2147483647, so a nine-digit number fits while a longer
        /// digit sequence above that limit makes deserialization fail. Unlike the phone numbers
        /// below it has no Specified flag and is always written.
        /// </summary>
        private int numNifField;
        
        private string emailField;
        
        /// <summary>
        /// Phone numbers are ints, so a number written with leading zeros loses them, and values
        /// above 2147483647 cannot be read. This one is optional through TelfFixoSpecified.
        /// </summary>
        private int telfFixoField;
        
        private bool telfFixoFieldSpecified;
        
        private int telfMovelField;
        
        private bool telfMovelFieldSpecified;
        
        /// <summary>
        /// Has no Specified partner, so unlike TelfFixo and TelfMovel it is always written, and an
        /// unset value goes out as 0.
        /// </summary>
        private int contactoEmergenciaField;
        
        /// <summary>
        /// Optional count; the flag that follows decides whether even a value of 0 is written.
        /// </summary>
        private int anosFrequentadosPreEscolarField;
        
        private bool anosFrequentadosPreEscolarFieldSpecified;
        
        private string estabelecimentoPreEscolarField;
        
        /// <summary>
        /// Both codes below are optional ints gated by their own Specified flags, and each flag
        /// must be set before its value is written.
        /// </summary>
        private int codigoGEPEField;
        
        private bool codigoGEPEFieldSpecified;
        
        private int codigoDGRHEField;
        
        private bool codigoDGRHEFieldSpecified;
        
        public string NomeProprio {
            get {
                return this.nomeProprioField;
            }
            set {
                this.nomeProprioField = value;
            }
        }
        
        public string Apelido {
            get {
                return this.apelidoField;
            }
            set {
                this.apelidoField = value;
            }
        }
        
        public string Sexo {
            get {
                return this.sexoField;
            }
            set {
                this.sexoField = value;
            }
        }
        
        public string DataNascimento {
            get {
                return this.dataNascimentoField;
            }
            set {
                this.dataNascimentoField = value;
            }
        }
        
        public int NaturalidadePais {
            get {
                return this.naturalidadePaisField;
            }
            set {
                this.naturalidadePaisField = value;
            }
        }
        
        public int Nacionalidade {
            get {
                return this.nacionalidadeField;
            }
            set {
                this.nacionalidadeField = value;
            }
        }
        
        public string LocalPostal {
            get {
                return this.localPostalField;
            }
            set {
                this.localPostalField = value;
            }
        }
        
        public string Cp3 {
            get {
                return this.cp3Field;
            }
            set {
                this.cp3Field = value;
            }
        }
        
        public string Cp4 {
            get {
                return this.cp4Field;
            }
            set {
                this.cp4Field = value;
            }
        }
        
        public string CodigoDiCoFreResidencia {
            get {
                return this.codigoDiCoFreResidenciaField;
            }
            set {
                this.codigoDiCoFreResidenciaField = value;
            }
        }
        
        public string Morada {
            get {
                return this.moradaField;
            }
            set {
                this.moradaField = value;
            }
        }
        
        public string NumPorta {
            get {
                return this.numPortaField;
            }
            set {
                this.numPortaField = value;
            }
        }
        
        public string AndarLado {
            get {
                return this.andarLadoField;
            }
            set {
                this.andarLadoField = value;
            }
        }
        
        public int TipoDoc {
            get {
                return this.tipoDocField;
            }
            set {
                this.tipoDocField = value;
            }
        }
        
        public string NumDoc {
            get {
                return this.numDocField;
            }
            set {
                this.numDocField = value;
            }
        }
        
        public string DataValidadeDoc {
            get {
                return this.dataValidadeDocField;
            }
            set {
                this.dataValidadeDocField = value;
            }
        }
        
        public string NumSns {
            get {
                return this.numSnsField;
            }
            set {
                this.numSnsField = value;
            }
        }
        
        public ulong NumNiss {
            get {
                return this.numNissField;
            }
            set {
                this.numNissField = value;
            }
        }
        
        public int NumNif {
            get {
                return this.numNifField;
            }
            set {
                this.numNifField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public int TelfFixo {
            get {
                return this.telfFixoField;
            }
            set {
                this.telfFixoField = value;
            }
        }
        
        /// <summary>
        /// Set to true by the serializer whenever a TelfFixo element is read; code that builds a
        /// record must set it itself, or the number is dropped on output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelfFixoSpecified {
            get {
                return this.telfFixoFieldSpecified;
            }
            set {
                this.telfFixoFieldSpecified = value;
            }
        }
        
        public int TelfMovel {
            get {
                return this.telfMovelField;
            }
            set {
                this.telfMovelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelfMovelSpecified {
            get {
                return this.telfMovelFieldSpecified;
            }
            set {
                this.telfMovelFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Always written, even when left at its default of 0.
        /// </summary>
        public int ContactoEmergencia {
            get {
                return this.contactoEmergenciaField;
            }
            set {
                this.contactoEmergenciaField = value;
            }
        }
        
        public int AnosFrequentadosPreEscolar {
            get {
                return this.anosFrequentadosPreEscolarField;
            }
            set {
                this.anosFrequentadosPreEscolarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnosFrequentadosPreEscolarSpecified {
            get {
                return this.anosFrequentadosPreEscolarFieldSpecified;
            }
            set {
                this.anosFrequentadosPreEscolarFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// A string, so leaving it null is how it is omitted; no flag is needed for reference
        /// types.
        /// </summary>
        public string EstabelecimentoPreEscolar {
            get {
                return this.estabelecimentoPreEscolarField;
            }
            set {
                this.estabelecimentoPreEscolarField = value;
            }
        }
        
        public int CodigoGEPE {
            get {
                return this.codigoGEPEField;
            }
            set {
                this.codigoGEPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoGEPESpecified {
            get {
                return this.codigoGEPEFieldSpecified;
            }
            set {
                this.codigoGEPEFieldSpecified = value;
            }
        }
        
        public int CodigoDGRHE {
            get {
                return this.codigoDGRHEField;
            }
            set {
                this.codigoDGRHEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoDGRHESpecified {
            get {
                return this.codigoDGRHEFieldSpecified;
            }
            set {
                this.codigoDGRHEFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Holds the guardian's data with separate residence and work address groups. Work fields that
    /// are strings but still carry a Specified flag (DiCoFre code and both postal code parts) are
    /// written only when the flag is true, even if the string is set.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class MatriculaEncarregadoEducacao {
        
        /// <summary>
        /// Always-written int; the value is passed through without any range check.
        /// </summary>
        private int parentescoField;
        
        private string nomeProprioField;
        
        private string apelidoField;
        
        private string sexoField;
        
        private string dataNascimentoField;
        
        private int naturalidadePaisField;
        
        private int nacionalidadeField;
        
        private string localPostalResidenciaField;
        
        private string cp3ResidenciaField;
        
        private string cp4ResidenciaField;
        
        private string codigoDiCoFreResidenciaField;
        
        private string moradaResidenciaField;
        
        private string numPortaResidenciaField;
        
        private string andarLadoResidenciaField;
        
        private int tipoDocField;
        
        private string numDocField;
        
        /// <summary>
        /// Profissao is a short (-32768 to 32767), the two that follow are bytes (0 to 255); a
        /// document value outside these ranges fails to deserialize, and all three are written even
        /// when left at 0.
        /// </summary>
        private short profissaoField;
        
        private byte situacaoEmpregoField;
        
        private byte formacaoAcademicaField;
        
        /// <summary>
        /// This string has a Specified flag too, so a non-null value is still left out of the XML
        /// unless CodigoDiCoFreTrabalhoSpecified is true.
        /// </summary>
        private string codigoDiCoFreTrabalhoField;
        
        private bool codigoDiCoFreTrabalhoFieldSpecified;
        
        private string moradaTrabalhoField;
        
        private string numPortaTrabalhoField;
        
        private string andarLadoTrabalhoField;
        
        /// <summary>
        /// Note the work postal code parts are declared Cp4 then Cp3, the reverse of the residence
        /// pair, which matters wherever element order is compared.
        /// </summary>
        private string cp4TrabalhoField;
        
        private bool cp4TrabalhoFieldSpecified;
        
        private string cp3TrabalhoField;
        
        private bool cp3TrabalhoFieldSpecified;
        
        private string localPostalTrabalhoField;
        
        private string emailField;
        
        private int telfFixoField;
        
        private bool telfFixoFieldSpecified;
        
        private int telfMovelField;
        
        private bool telfMovelFieldSpecified;
        
        private int telfTrabField;
        
        private bool telfTrabFieldSpecified;
        
        /// <summary>
        /// Element names come straight from the property names; the residence group carries a
        /// Residencia suffix and the work group a Trabalho suffix, unlike the bare names in
        /// MatriculaAluno.
        /// </summary>
        public int Parentesco {
            get {
                return this.parentescoField;
            }
            set {
                this.parentescoField = value;
            }
        }
        
        public string NomeProprio {
            get {
                return this.nomeProprioField;
            }
            set {
                this.nomeProprioField = value;
            }
        }
        
        public string Apelido {
            get {
                return this.apelidoField;
            }
            set {
                this.apelidoField = value;
            }
        }
        
        public string Sexo {
            get {
                return this.sexoField;
            }
            set {
                this.sexoField = value;
            }
        }
        
        public string DataNascimento {
            get {
                return this.dataNascimentoField;
            }
            set {
                this.dataNascimentoField = value;
            }
        }
        
        public int NaturalidadePais {
            get {
                return this.naturalidadePaisField;
            }
            set {
                this.naturalidadePaisField = value;
            }
        }
        
        public int Nacionalidade {
            get {
                return this.nacionalidadeField;
            }
            set {
                this.nacionalidadeField = value;
            }
        }
        
        public string LocalPostalResidencia {
            get {
                return this.localPostalResidenciaField;
            }
            set {
                this.localPostalResidenciaField = value;
            }
        }
        
        public string Cp3Residencia {
            get {
                return this.cp3ResidenciaField;
            }
            set {
                this.cp3ResidenciaField = value;
            }
        }
        
        public string Cp4Residencia {
            get {
                return this.cp4ResidenciaField;
            }
            set {
                this.cp4ResidenciaField = value;
            }
        }
        
        public string CodigoDiCoFreResidencia {
            get {
                return this.codigoDiCoFreResidenciaField;
            }
            set {
                this.codigoDiCoFreResidenciaField = value;
            }
        }
        
        public string MoradaResidencia {
            get {
                return this.moradaResidenciaField;
            }
            set {
                this.moradaResidenciaField = value;
            }
        }
        
        public string NumPortaResidencia {
            get {
                return this.numPortaResidenciaField;
            }
            set {
                this.numPortaResidenciaField = value;
            }
        }
        
        public string AndarLadoResidencia {
            get {
                return this.andarLadoResidenciaField;
            }
            set {
                this.andarLadoResidenciaField = value;
            }
        }
        
        public int TipoDoc {
            get {
                return this.tipoDocField;
            }
            set {
                this.tipoDocField = value;
            }
        }
        
        public string NumDoc {
            get {
                return this.numDocField;
            }
            set {
                this.numDocField = value;
            }
        }
        
        public short Profissao {
            get {
                return this.profissaoField;
            }
            set {
                this.profissaoField = value;
            }
        }
        
        public byte SituacaoEmprego {
            get {
                return this.situacaoEmpregoField;
            }
            set {
                this.situacaoEmpregoField = value;
            }
        }
        
        public byte FormacaoAcademica {
            get {
                return this.formacaoAcademicaField;
            }
            set {
                this.formacaoAcademicaField = value;
            }
        }
        
        /// <summary>
        /// Giving this string a value without also setting CodigoDiCoFreTrabalhoSpecified means it
        /// is silently left out on write.
        /// </summary>
        public string CodigoDiCoFreTrabalho {
            get {
                return this.codigoDiCoFreTrabalhoField;
            }
            set {
                this.codigoDiCoFreTrabalhoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoDiCoFreTrabalhoSpecified {
            get {
                return this.codigoDiCoFreTrabalhoFieldSpecified;
            }
            set {
                this.codigoDiCoFreTrabalhoFieldSpecified = value;
            }
        }
        
        public string MoradaTrabalho {
            get {
                return this.moradaTrabalhoField;
            }
            set {
                this.moradaTrabalhoField = value;
            }
        }
        
        public string NumPortaTrabalho {
            get {
                return this.numPortaTrabalhoField;
            }
            set {
                this.numPortaTrabalhoField = value;
            }
        }
        
        public string AndarLadoTrabalho {
            get {
                return this.andarLadoTrabalhoField;
            }
            set {
                this.andarLadoTrabalhoField = value;
            }
        }
        
        /// <summary>
        /// Like the DiCoFre code, this needs Cp4TrabalhoSpecified set before a non-null value is
        /// written.
        /// </summary>
        public string Cp4Trabalho {
            get {
                return this.cp4TrabalhoField;
            }
            set {
                this.cp4TrabalhoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Cp4TrabalhoSpecified {
            get {
                return this.cp4TrabalhoFieldSpecified;
            }
            set {
                this.cp4TrabalhoFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Needs Cp3TrabalhoSpecified set to be written; reading sets the flag when the element is
        /// present.
        /// </summary>
        public string Cp3Trabalho {
            get {
                return this.cp3TrabalhoField;
            }
            set {
                this.cp3TrabalhoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Cp3TrabalhoSpecified {
            get {
                return this.cp3TrabalhoFieldSpecified;
            }
            set {
                this.cp3TrabalhoFieldSpecified = value;
            }
        }
        
        public string LocalPostalTrabalho {
            get {
                return this.localPostalTrabalhoField;
            }
            set {
                this.localPostalTrabalhoField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public int TelfFixo {
            get {
                return this.telfFixoField;
            }
            set {
                this.telfFixoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelfFixoSpecified {
            get {
                return this.telfFixoFieldSpecified;
            }
            set {
                this.telfFixoFieldSpecified = value;
            }
        }
        
        public int TelfMovel {
            get {
                return this.telfMovelField;
            }
            set {
                this.telfMovelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelfMovelSpecified {
            get {
                return this.telfMovelFieldSpecified;
            }
            set {
                this.telfMovelFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The third optional phone number, gated by TelfTrabSpecified like TelfFixo and TelfMovel.
        /// </summary>
        public int TelfTrab {
            get {
                return this.telfTrabField;
            }
            set {
                this.telfTrabField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TelfTrabSpecified {
            get {
                return this.telfTrabFieldSpecified;
            }
            set {
                this.telfTrabFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Only the two name fields are fixed members; every other element is carried in Items and
    /// labelled through ItemsElementName, so to read a value a caller has to find its label's
    /// index.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class MatriculaPai {
        
        private string nomeProprioField;
        
        private string apelidoField;
        
        /// <summary>
        /// Each entry holds one child element's value, boxed as the CLR type its XmlElement
        /// declares.
        /// </summary>
        private object[] itemsField;
        
        /// <summary>
        /// Index-aligned with itemsField: entry i names the element that itemsField[i] is written
        /// as and was read from.
        /// </summary>
        private ItemsChoiceType[] itemsElementNameField;
        
        public string NomeProprio {
            get {
                return this.nomeProprioField;
            }
            set {
                this.nomeProprioField = value;
            }
        }
        
        public string Apelido {
            get {
                return this.apelidoField;
            }
            set {
                this.apelidoField = value;
            }
        }
        
        /// <summary>
        /// Several names share the same CLR type (string for most, byte for five, int for the
        /// phones), so the type of an item cannot tell the serializer which element to write; the
        /// choice identifier supplies the name. Each value must be boxed as the type declared here:
        /// TipoDoc, NaturalidadePais and Nacionalidade are byte in this class though int in the
        /// others. Example: to write NumDoc "A1" and TipoDoc 2, set Items = { "A1", (byte)2 } and
        /// ItemsElementName to NumDoc, then TipoDoc.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Morada", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("AndarLado", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("CodigoDiCoFreResidencia", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Cp3", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Cp4", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("DataNascimento", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Email", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("FormacaoAcademica", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("LocalPostal", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Profissao", typeof(short))]
        [System.Xml.Serialization.XmlElementAttribute("TipoDoc", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("NaturalidadePais", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("NumDoc", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("NumPorta", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Nacionalidade", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("SituacaoEmprego", typeof(byte))]
        [System.Xml.Serialization.XmlElementAttribute("TelfFixo", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("TelfMovel", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("TelfTrab", typeof(int))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps this array out of the XML; it is used only as the label list for Items,
        /// and on read it is filled alongside Items in document order. The two arrays must have the
        /// same length and order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
    }
}
