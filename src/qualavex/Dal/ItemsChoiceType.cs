/*
 * Names the person fields a choice-typed member can hold, so XmlSerializer can record which
 * element an item came from; IncludeInSchema=false keeps this enum out of generated schemas.
 */
namespace qualavex.Dal {
    
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum ItemsChoiceType {
        Morada,
        AndarLado,
        CodigoDiCoFreResidencia,
        Cp3,
        Cp4,
        DataNascimento,
        Email,
        FormacaoAcademica,
        LocalPostal,
        Profissao,
        TipoDoc,
        NaturalidadePais,
        NumDoc,
        NumPorta,
        Nacionalidade,
        SituacaoEmprego,
        TelfFixo,
        TelfMovel,
        TelfTrab,
    }
}
