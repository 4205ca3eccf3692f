/*
 * Enum codes for candidatures: a no/yes/claimed situation, three kinds of identity document, and
 * curricular years numbered 1 to 2 for pre-school and 5 to 16 for the 1st to 12th year.
 */
namespace AlvaBex.CentralCandidaturas
{
    public enum SituacaoCandidatura
    {
        Nao = 0,
        Sim = 1,
        Reclamado = 2
    }

    public class CandidaturasMunicipioSISO
    {
        public enum DocsIdentificacao
        {
            Passaporte = 1,
            Residencia = 3,
            CC = 5
        }

        /// <summary>
        /// The example importer gets 14 (Ano10Secundario) for professional courses, 12 (Ano8Basico)
        /// for CEF and 11 (Ano7Basico) for PIEF.
        /// </summary>
        public enum Ano
        {
            Ano1Prescolar = 1,
            Ano2Prescolar = 2,
            Ano1Basico = 5,
            Ano2Basico = 6,
            Ano3Basico = 7,
            Ano4Basico = 8,
            Ano5Basico = 9,
            Ano6Basico = 10,
            Ano7Basico = 11,
            Ano8Basico = 12,
            Ano9Basico = 13,
            Ano10Secundario = 14,
            Ano11Secundario = 15,
            Ano12Secundario = 16
        }
    }
}
