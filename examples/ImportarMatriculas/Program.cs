// Importa as matriculas de um ficheiro XML do portal (formato de 2021), guarda as candidaturas e mostra-as.
// Uso: dotnet run --project examples/ImportarMatriculas -- ficheiro.xml [anoLetivo]
using System;
using System.IO;
using System.Linq;
using AlvaBex.CentralCandidaturas;
using AlvaBex.CentralMatriculas;

int anoLetivo = args.Length > 1 ? int.Parse(args[1]) : DateTime.Today.Year;
using var xml = File.OpenRead(args[0]);

// Os anos de referencia dos cursos profissionais, CEF e PIEF de quem importa.
var importador2021 = new ImportadorMatriculasEletronicas2021_XMLOnly(anoLetivo, xml, idAnoProfissional: 14, idAnoCEF: 12, idAnoPIEF: 11);
IImportadorMatriculasEletronicas importador = importador2021;

if (!importador.FicheirosSincronizados())
{
    Console.WriteLine("O ficheiro não tem matrículas.");
    return;
}
importador.ProcessarDados();

foreach (var candidatura in importador.MatriculasGeradas())
{
    MunicipioSISOService.Save(candidatura);
    var escola = candidatura.Linhas.FirstOrDefault();
    Console.WriteLine($"{candidatura.numeroDeIdentificacao}  {candidatura.NomeAluno}  {escola?.AnoDescricao}  {escola?.NomeEscola}");
}
importador2021.Log.ForEach(Console.WriteLine);
