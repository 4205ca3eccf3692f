/*
 * Extends Candidatura with the course name and the pupil's ID document expiry date, both filled
 * from the imported CSV.
 */
using System;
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
