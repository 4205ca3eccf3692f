using System.Collections.Generic;

namespace AlvaBex.CentralMatriculas
{
    /// <summary>
    /// O que os importadores das matriculas eletronicas do portal tem em comum
    /// </summary>
    public interface IImportadorMatriculasEletronicas
    {
        int NrCandidaturasXML { get; set; }
        bool FicheirosSincronizados();
        void ProcessarDados();
        List<CandidaturaMatricula> MatriculasGeradas();
        Dictionary<int, int> RetornaAgrupamentoEscolaMISI(int anoLetivo, int pkAluno);
    }
}
