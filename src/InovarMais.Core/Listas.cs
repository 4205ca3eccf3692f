using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using InovarMais.Core.Extensions.Data;
using InovarMais.Core.Shared;

namespace InovarMais.Core
{
    public static class Listas
    {
        /// <summary>Os cursos do MISI: codigo e designacao.</summary>
        public static List<Tuple<int, string>> Cursos()
        {
            return SQL.Q(BdItem.InovarMais, "select Cod_Curso, Designacao from Cursos_MISI order by Cod_Curso").Rows.Cast<DataRow>()
                .Select(r => Tuple.Create(r.Try<int>("Cod_Curso"), r.Try("Designacao"))).ToList();
        }

        /// <summary>Os cursos de um ano curricular: o do pre-escolar ou do ciclo do basico, ou os do secundario (14 a 16).</summary>
        public static List<Tuple<int, string>> CursosPorAno(int anoCurricular)
        {
            int codigo = anoCurricular <= 2 ? 480 : anoCurricular <= 8 ? 521 : anoCurricular <= 10 ? 276 : anoCurricular <= 13 ? 277 : 0;
            return Cursos().FindAll(c => codigo > 0 ? c.Item1 == codigo : c.Item2.StartsWith("Ensino Secundário"));
        }

        /// <summary>O concelho do agrupamento nos Agrupamentos_MISI, 0 quando nao ha.</summary>
        public static int DevolveCodigoMunicipioDoAgrupamento(int codigoAgrupamento)
        {
            var tabela = SQL.Q(BdItem.InovarMais, "select Concelho from Agrupamentos_MISI where Cod_Agrupamento = " + codigoAgrupamento);
            int concelho = 0;
            if (tabela.Rows.Count > 0)
                int.TryParse(tabela.Rows[0].Try("Concelho"), out concelho);
            return concelho;
        }
    }
}
