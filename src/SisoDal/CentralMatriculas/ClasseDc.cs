using System;
using InovarDal.DTO;
using InovarDal.BaseSql;
using SubSonic.Sugar;
using InovarDal;

namespace AlvaBex.CentralMatriculas
{
    using AlvaBex.CentralCandidaturas;
    
    public class CandidaturaMatricula : Candidatura
    {
        public String NomeCurso { get; set; }

        public string DataValidadeDocIdentAluno { get; set; }

        public CandidaturaMatricula()
        {
        }
    }
}
