/// <summary>
/// Plain XML-serializable containers that only store values through property pairs, with no
/// validation. In MatriculaMae, most optional value-type members have a companion XxxSpecified
/// flag. XmlSerializer reads that flag to decide whether to write the element, and sets it when it
/// reads the element back. Members without a flag, and every value-type member of the other three
/// classes, are always written, even when 0 or false. Element names come from the public property
/// names, not from the backing fields.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class MatriculaMae
{
    
    /// <summary>
    /// Strings need no Specified flag: XmlSerializer omits a null string and writes an empty one as
    /// an empty element.
    /// </summary>
    private string nomeProprioField;
    private string apelidoField;
    /// <summary>
    /// Kept as free text; nothing in this class checks or parses its format.
    /// </summary>
    private string dataNascimentoField;
    /// <summary>
    /// NaturalidadePais and Nacionalidade have no Specified flag, so they are always serialized and
    /// an unset value goes out as 0; byte limits them to 0 to 255.
    /// </summary>
    private byte naturalidadePaisField;
    private byte nacionalidadeField;
    private string localPostalField;
    private string cp3Field;
    
    /// <summary>
    /// Starts false, so Cp3 is left out of the XML until a caller sets Cp3Specified to true, even
    /// when Cp3 holds text.
    /// </summary>
    private bool cp3FieldSpecified;
    
    private string cp4Field;
    
    private bool cp4FieldSpecified;
    
    private string codigoDiCoFreResidenciaField;
    
    private bool codigoDiCoFreResidenciaFieldSpecified;
    
    private string moradaField;
    private string numPortaField;
    private string andarLadoField;
    /// <summary>
    /// Pairs with TipoDocSpecified; a caller that fills NumDoc without setting that flag sends
    /// NumDoc with no TipoDoc element.
    /// </summary>
    private byte tipoDocField;
    
    private bool tipoDocFieldSpecified;
    
    private string numDocField;
    /// <summary>
    /// A short, so Profissao values must lie between -32768 and 32767.
    /// </summary>
    private short profissaoField;
    
    private bool profissaoFieldSpecified;
    
    private byte situacaoEmpregoField;
    
    private bool situacaoEmpregoFieldSpecified;
    
    private byte formacaoAcademicaField;
    
    private bool formacaoAcademicaFieldSpecified;
    
    private string emailField;
    /// <summary>
    /// TelfFixo, TelfMovel and TelfTrab are int, so each holds at most 2147483647 and drops leading
    /// zeros; each is written only when its own Specified flag is true.
    /// </summary>
    private int telfFixoField;
    
    private bool telfFixoFieldSpecified;
    
    private int telfMovelField;
    
    private bool telfMovelFieldSpecified;
    
    private int telfTrabField;
    
    private bool telfTrabFieldSpecified;
    
    public string NomeProprio
    {
        get
        {
            return this.nomeProprioField;
        }
        set
        {
            this.nomeProprioField = value;
        }
    }
    
    public string Apelido
    {
        get
        {
            return this.apelidoField;
        }
        set
        {
            this.apelidoField = value;
        }
    }
    
    public string DataNascimento
    {
        get
        {
            return this.dataNascimentoField;
        }
        set
        {
            this.dataNascimentoField = value;
        }
    }
    
    public byte NaturalidadePais
    {
        get
        {
            return this.naturalidadePaisField;
        }
        set
        {
            this.naturalidadePaisField = value;
        }
    }
    
    public byte Nacionalidade
    {
        get
        {
            return this.nacionalidadeField;
        }
        set
        {
            this.nacionalidadeField = value;
        }
    }
    
    public string LocalPostal
    {
        get
        {
            return this.localPostalField;
        }
        set
        {
            this.localPostalField = value;
        }
    }
    
    public string Cp3
    {
        get
        {
            return this.cp3Field;
        }
        set
        {
            this.cp3Field = value;
        }
    }
    
    /// <summary>
    /// XmlIgnore keeps this flag itself out of the XML; it only controls whether Cp3 is written,
    /// and XmlSerializer sets it to true when it reads a Cp3 element.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool Cp3Specified
    {
        get
        {
            return this.cp3FieldSpecified;
        }
        set
        {
            this.cp3FieldSpecified = value;
        }
    }
    
    public string Cp4
    {
        get
        {
            return this.cp4Field;
        }
        set
        {
            this.cp4Field = value;
        }
    }
    
    /// <summary>
    /// Same rule for Cp4: set this to true before serializing, or Cp4 is dropped.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool Cp4Specified
    {
        get
        {
            return this.cp4FieldSpecified;
        }
        set
        {
            this.cp4FieldSpecified = value;
        }
    }
    
    public string CodigoDiCoFreResidencia
    {
        get
        {
            return this.codigoDiCoFreResidenciaField;
        }
        set
        {
            this.codigoDiCoFreResidenciaField = value;
        }
    }
    
    /// <summary>
    /// Controls CodigoDiCoFreResidencia the same way; after deserialization it tells whether that
    /// element was present.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CodigoDiCoFreResidenciaSpecified
    {
        get
        {
            return this.codigoDiCoFreResidenciaFieldSpecified;
        }
        set
        {
            this.codigoDiCoFreResidenciaFieldSpecified = value;
        }
    }
    
    public string Morada
    {
        get
        {
            return this.moradaField;
        }
        set
        {
            this.moradaField = value;
        }
    }
    
    public string NumPorta
    {
        get
        {
            return this.numPortaField;
        }
        set
        {
            this.numPortaField = value;
        }
    }
    
    public string AndarLado
    {
        get
        {
            return this.andarLadoField;
        }
        set
        {
            this.andarLadoField = value;
        }
    }
    
    public byte TipoDoc
    {
        get
        {
            return this.tipoDocField;
        }
        set
        {
            this.tipoDocField = value;
        }
    }
    
    /// <summary>
    /// While this is false, TipoDoc is omitted, so a reader cannot confuse an unset TipoDoc with
    /// one of 0; the flag is what separates them.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TipoDocSpecified
    {
        get
        {
            return this.tipoDocFieldSpecified;
        }
        set
        {
            this.tipoDocFieldSpecified = value;
        }
    }
    
    public string NumDoc
    {
        get
        {
            return this.numDocField;
        }
        set
        {
            this.numDocField = value;
        }
    }
    
    public short Profissao
    {
        get
        {
            return this.profissaoField;
        }
        set
        {
            this.profissaoField = value;
        }
    }
    
    /// <summary>
    /// Left false, Profissao is not written whatever its value.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ProfissaoSpecified
    {
        get
        {
            return this.profissaoFieldSpecified;
        }
        set
        {
            this.profissaoFieldSpecified = value;
        }
    }
    
    public byte SituacaoEmprego
    {
        get
        {
            return this.situacaoEmpregoField;
        }
        set
        {
            this.situacaoEmpregoField = value;
        }
    }
    
    /// <summary>
    /// Controls SituacaoEmprego; reading XML that lacks that element leaves this flag false and the
    /// value 0.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SituacaoEmpregoSpecified
    {
        get
        {
            return this.situacaoEmpregoFieldSpecified;
        }
        set
        {
            this.situacaoEmpregoFieldSpecified = value;
        }
    }
    
    public byte FormacaoAcademica
    {
        get
        {
            return this.formacaoAcademicaField;
        }
        set
        {
            this.formacaoAcademicaField = value;
        }
    }
    
    /// <summary>
    /// Setting FormacaoAcademica alone does not set this flag; both must be assigned.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FormacaoAcademicaSpecified
    {
        get
        {
            return this.formacaoAcademicaFieldSpecified;
        }
        set
        {
            this.formacaoAcademicaFieldSpecified = value;
        }
    }
    
    public string Email
    {
        get
        {
            return this.emailField;
        }
        set
        {
            this.emailField = value;
        }
    }
    
    public int TelfFixo
    {
        get
        {
            return this.telfFixoField;
        }
        set
        {
            this.telfFixoField = value;
        }
    }
    
    /// <summary>
    /// Controls TelfFixo; a value of 0 with this flag true is still written, as 0.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TelfFixoSpecified
    {
        get
        {
            return this.telfFixoFieldSpecified;
        }
        set
        {
            this.telfFixoFieldSpecified = value;
        }
    }
    
    public int TelfMovel
    {
        get
        {
            return this.telfMovelField;
        }
        set
        {
            this.telfMovelField = value;
        }
    }
    
    /// <summary>
    /// Independent of the other two telephone-member flags, so any subset of the three can be sent.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TelfMovelSpecified
    {
        get
        {
            return this.telfMovelFieldSpecified;
        }
        set
        {
            this.telfMovelFieldSpecified = value;
        }
    }
    
    public int TelfTrab
    {
        get
        {
            return this.telfTrabField;
        }
        set
        {
            this.telfTrabField = value;
        }
    }
    
    /// <summary>
    /// Like every flag here, it has no link to its value property, so both must be set together.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TelfTrabSpecified
    {
        get
        {
            return this.telfTrabFieldSpecified;
        }
        set
        {
            this.telfTrabFieldSpecified = value;
        }
    }
}

/// <summary>
/// Holds one school entry with no Specified flags. Preferencia, Colocado, CodEscola and
/// TemIrmaosAFrequentar are always written, with 0 or false when unset. NomeEscola is written only
/// when it is not null.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class MatriculaEscola
{
    
    /// <summary>
    /// The backing field name differs from the property; XML elements follow the property name,
    /// Preferencia.
    /// </summary>
    private int prefField;
    private bool colocadoField;
    private string nomeEscolaField;
    private int codEscolaField;
    private bool temIrmaosAFrequentarField;
    
    /// <summary>
    /// An int with no range check, so 0, negative or repeated values across several MatriculaEscola
    /// objects are all accepted.
    /// </summary>
    public int Preferencia
    {
        get
        {
            return this.prefField;
        }
        set
        {
            this.prefField = value;
        }
    }
    
    /// <summary>
    /// bool defaults to false, so an object built without setting Colocado serializes as false.
    /// </summary>
    public bool Colocado
    {
        get
        {
            return this.colocadoField;
        }
        set
        {
            this.colocadoField = value;
        }
    }
    
    public string NomeEscola
    {
        get
        {
            return this.nomeEscolaField;
        }
        set
        {
            this.nomeEscolaField = value;
        }
    }
    
    public int CodEscola
    {
        get
        {
            return this.codEscolaField;
        }
        set
        {
            this.codEscolaField = value;
        }
    }
    
    public bool TemIrmaosAFrequentar
    {
        get
        {
            return this.temIrmaosAFrequentarField;
        }
        set
        {
            this.temIrmaosAFrequentarField = value;
        }
    }
}

/// <summary>
/// Three values with no Specified flags: CentroSaude is omitted when null, while TemVacinasEmDia
/// and ContactoCasoDeEmergencia are always written.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class MatriculaInformacaoMedica
{
    
    /// <summary>
    /// Backs a property named CentroSaude, and that property name is the XML element name.
    /// </summary>
    private string centroDeSaudeField;
    /// <summary>
    /// A byte rather than a bool, so any value from 0 to 255 passes through unchanged.
    /// </summary>
    private byte temVacinasEmDiaField;
    private int contactoCasoDeEmergenciaField;
    
    public string CentroSaude
    {
        get
        {
            return this.centroDeSaudeField;
        }
        set
        {
            this.centroDeSaudeField = value;
        }
    }
    
    public byte TemVacinasEmDia
    {
        get
        {
            return this.temVacinasEmDiaField;
        }
        set
        {
            this.temVacinasEmDiaField = value;
        }
    }
    
    /// <summary>
    /// An int, so a value above 2147483647 cannot be stored and leading zeros are not kept.
    /// </summary>
    public int ContactoCasoDeEmergencia
    {
        get
        {
            return this.contactoCasoDeEmergenciaField;
        }
        set
        {
            this.contactoCasoDeEmergenciaField = value;
        }
    }
}

/// <summary>
/// Ten values with no Specified flags: the four byte members are always written, as 0 when unset,
/// and the six string members only when they are not null.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class MatriculaInformacaoAdicional
{
    
    private string linguaEstrangeiraField;
    /// <summary>
    /// These four are byte values, not bool, so nothing restricts them to 0 and 1.
    /// </summary>
    private byte necessEducativasEspeciaisField;
    private byte necessApoioSocialEscolarField;
    private byte recebeAbonoFamiliaField;
    private byte frequentaReligiaoEMoralField;
    private string mudancaModalidadeField;
    private string mudancaCursoField;
    /// <summary>
    /// DisciplinasGerais and Disciplinas are single strings; this class does not split, trim or
    /// check their content.
    /// </summary>
    private string disciplinasGeraisField;
    private string disciplinasField;
    private string escalaoAbonoFamiliaField;
    
    public string LinguaEstrangeira
    {
        get
        {
            return this.linguaEstrangeiraField;
        }
        set
        {
            this.linguaEstrangeiraField = value;
        }
    }
    
    public byte NecessEducativasEspeciais
    {
        get
        {
            return this.necessEducativasEspeciaisField;
        }
        set
        {
            this.necessEducativasEspeciaisField = value;
        }
    }
    
    public byte NecessApoioSocialEscolar
    {
        get
        {
            return this.necessApoioSocialEscolarField;
        }
        set
        {
            this.necessApoioSocialEscolarField = value;
        }
    }
    
    public byte RecebeAbonoFamilia
    {
        get
        {
            return this.recebeAbonoFamiliaField;
        }
        set
        {
            this.recebeAbonoFamiliaField = value;
        }
    }
    
    public byte FrequentaReligiaoEMoral
    {
        get
        {
            return this.frequentaReligiaoEMoralField;
        }
        set
        {
            this.frequentaReligiaoEMoralField = value;
        }
    }
    
    public string MudancaModalidade
    {
        get
        {
            return this.mudancaModalidadeField;
        }
        set
        {
            this.mudancaModalidadeField = value;
        }
    }
    
    public string MudancaCurso
    {
        get
        {
            return this.mudancaCursoField;
        }
        set
        {
            this.mudancaCursoField = value;
        }
    }
    
    public string DisciplinasGerais
    {
        get
        {
            return this.disciplinasGeraisField;
        }
        set
        {
            this.disciplinasGeraisField = value;
        }
    }
    
    public string Disciplinas
    {
        get
        {
            return this.disciplinasField;
        }
        set
        {
            this.disciplinasField = value;
        }
    }
    
    /// <summary>
    /// EscalaoAbonoFamilia is a string while RecebeAbonoFamilia is a byte, so the two are set and
    /// serialized independently with no consistency check.
    /// </summary>
    public string EscalaoAbonoFamilia
    {
        get
        {
            return this.escalaoAbonoFamiliaField;
        }
        set
        {
            this.escalaoAbonoFamiliaField = value;
        }
    }
}
