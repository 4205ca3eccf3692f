/*
 * Seeds earlier applications: builds a Candidatura with one option line for the given year, school
 * and course (521 by default) and returns the result of MunicipioSISOService.Save.
 */
using System.Collections.Generic;
using AlvaBex.CentralCandidaturas;

namespace AlvaBex.Tests
{
    /// <summary>Candidaturas guardadas pelo MunicipioSISOService para os testes.</summary>
    public static class Candidaturas
    {
        public static Candidatura Guardar(string nif, string nome, int ano, int anoLetivo = 2021, int pk = 0, int processo = 0,
                                          string codigoInterno = null, int escola = 0, int curso = 521, string cpEE = "", string influencia = "")
        {
            var candidatura = new Candidatura
            {
                numeroDeIdentificacao = nif, NomeAluno = nome, AnoLetivo = anoLetivo, PKAluno = pk, Processo = processo,
                CodigoPostalResidenciaEncEduc = cpEE, CodInfluenciaMoradaResidenciaEncEduc = influencia,
                Linhas = new List<CandidaturaEscolas> { new CandidaturaEscolas { PosicaoOpcao = 1, Ano = ano, CodigoEscola = escola, CodigoCurso = curso } }
            };
            // A null codigoInterno keeps the value the new Candidatura already holds.
            candidatura.CodigoInterno = codigoInterno ?? candidatura.CodigoInterno;
            return MunicipioSISOService.Save(candidatura);
        }
    }
}
