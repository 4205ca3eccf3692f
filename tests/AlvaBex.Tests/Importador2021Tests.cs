using System.Linq;
using AlvaBex.CentralCandidaturas;
using AlvaBex.CentralMatriculas;
using Xunit;

namespace AlvaBex.Tests
{
    public class Importador2021Tests
    {
        public static string Matricula2020(int id, string nif, string nome, string escolas, string extra = "") => $@"
  <Matricula>
    <IdMatricula>{id}</IdMatricula>
    <Aluno><NomeProprio>{nome}</NomeProprio><Apelido>Silva</Apelido><DataNascimento>2014-05-01</DataNascimento>
      <LocalPostal>Braga</LocalPostal><Cp4>4700</Cp4><Cp3>12</Cp3><Morada>Rua A</Morada><NumDoc>1234567</NumDoc><NumNif>{nif}</NumNif>
      <TipoRelacaoEE>Mãe</TipoRelacaoEE><FilhoPaisMenores>S</FilhoPaisMenores></Aluno>
    <EncarregadoEducacao><NomeProprio>Ana</NomeProprio><Apelido>Silva</Apelido><TipoDoc>8</TipoDoc><NumDoc>999</NumDoc>
      <MoradaResidencia>Rua A</MoradaResidencia><Cp4Residencia>4700</Cp4Residencia><Cp3Residencia>12</Cp3Residencia></EncarregadoEducacao>
    {escolas}{extra}
  </Matricula>";

        public static string Escola2020(int preferencia, string cod, bool colocado, string ano = "1", string modalidade = "Ensino Regular") =>
            $"<Escola><Preferencia>{preferencia}</Preferencia><AnoEscolaridade>{ano}</AnoEscolaridade><Colocado>{colocado.ToString().ToLower()}</Colocado>" +
            $"<NomeEscola>Escola {cod}</NomeEscola><CodEscola>{cod}</CodEscola><ModalidadeEnsino>{modalidade}</ModalidadeEnsino></Escola>";

        public static string Lista2020(params string[] matriculas) =>
            $"<ListaMatriculas><TotalMatriculas>{matriculas.Length}</TotalMatriculas>{string.Concat(matriculas)}</ListaMatriculas>";

        [Fact]
        public void ImportaEGuardaAsCandidaturasDoXML()
        {
            Bd.Limpar();
            Bd.Executar("insert into IdentAluno values (10, 555, 123456789, 'X1')",
                        "insert into Escolas_MISI values (1105158, 160001, '030101')");
            var xml = Lista2020(
                Matricula2020(1, "123456789", "Rui", Escola2020(1, "1105158", true)),
                Matricula2020(2, "987654321", "Eva", Escola2020(1, "1105158", true)));

            var importador = new ImportadorMatriculasEletronicas2021_XMLOnly(2021, Bd.Ficheiro(xml), 90, 91, 92);
            Assert.True(importador.FicheirosSincronizados());
            importador.ProcessarDados();
            var geradas = importador.MatriculasGeradas();

            var rui = geradas.Single(c => c.NomeAluno == "Rui Silva");
            Assert.Equal((10, 555), (rui.PKAluno, rui.Processo));
            var linha = rui.Linhas.Single();
            Assert.Equal((5, 521, 1105158, 160001), (linha.Ano, linha.CodigoCurso, linha.CodigoEscola, linha.Agrupamento));
            var eva = geradas.Single(c => c.NomeAluno == "Eva Silva");
            Assert.Equal((0, 0), (eva.PKAluno, eva.Processo));

            geradas.ForEach(c => MunicipioSISOService.Save(c));
            var guardadas = MunicipioSISOService.GetRegistos(2021);
            Assert.Equal(new[] { "Rui Silva", "Eva Silva" }, guardadas.Select(c => c.NomeAluno));
            Assert.Equal(geradas.Select(c => c.Id), guardadas.Select(c => c.Id));
            Assert.All(guardadas, c => Assert.True(c.Id > 0));
        }
    }
}
