/*
 * Holds one school preference of a candidature as plain settable values with no logic of its own;
 * the example program prints AnoDescricao and NomeEscola from the first line of each candidature
 * it saves.
 */
namespace AlvaBex.CentralCandidaturas
{
    /// <summary>
    /// Uma preferencia (escola) de Candidatura.Linhas
    /// </summary>
    public class CandidaturaEscolas
    {
        public int PosicaoOpcao { get; set; }
        public int Ano { get; set; }
        public string AnoDescricao { get; set; }
        public int CodigoCurso { get; set; }
        public string Curso { get; set; }
        public bool Irmaos { get; set; }
        public string NomeEscola { get; set; }
        public int CodigoEscola { get; set; }
        public int Agrupamento { get; set; }
        public string Opcoes { get; set; }
    }
}
