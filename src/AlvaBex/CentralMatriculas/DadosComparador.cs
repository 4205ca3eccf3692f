/*
 * Holds a municipality, school, curricular year and school year code together with a list of
 * AlunosComparador; the constructor starts every code at 0 and the list empty rather than null.
 */
using System.Collections.Generic;
using InovarMais.Core;
using SisoDb;
using InovarDal.DALENSINOBASICO;
using SubSonic;
using AlvaBex.CentralCandidaturas;

namespace AlvaBex.CentralMatriculas
{
    public class DadosComparador
    {
        public int CodigoMunicipio { get; set; }
        public int CodigoEscola { get; set; }
        public int AnoCurricular { get; set; }
        public int AnoLetivo { get; set; }

        public List<AlunosComparador> Alunos { get; set; }

        public DadosComparador()
        {
            CodigoMunicipio = 0;
            CodigoEscola = 0;
            AnoCurricular = 0;
            AnoLetivo = 0;
            Alunos = new List<AlunosComparador>();

        }
    }
}
