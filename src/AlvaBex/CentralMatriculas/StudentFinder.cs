/*
 * Looks up student identity rows in three queries and returns every hit as a flat list of NIFeBi
 * records carrying IdAluno and Processo. The first query matches by NIF, the second by full BI
 * text, and the third by the first eight BI characters. Zero and blank inputs are dropped first. A
 * student matching several queries appears once per match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALIDENT = InovarDal.DALIDENT;
using SubSonic;
using System.Linq.Expressions;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using InovarMais.Core; using InovarMais.Core.Extensions.Data;

namespace AlvaBex.CentralMatriculas
{
    public class StudentFinder
    {
		public class NIFeBi
		{
			public int NIF { get; set; }
			public string BI { get; set; }
            public int IdAluno { get; set; }
            public int Processo { get; set; }

            /// <summary>
            /// Returns at most the first eight characters: "123456789" gives "12345678", while
            /// null, "1234" or an exactly eight-character value come back unchanged.
            /// </summary>
            public string BI8Digitos()
            {
                if(BI != null && BI.Length>8)
                    return BI.Substring(0, 8);
                else
                    return BI;
            }
		}

        public static List<NIFeBi> TryToLoadIdsAlunos(List<NIFeBi> listaNIFeBi)
        {
            var results = new List<NIFeBi>();

            var listaNifs = listaNIFeBi.Select(x => x.NIF).ToList();
            // A NIF of 0 counts as absent; if none remain, -1 keeps the IN list non-empty, since
            // an empty IN list is not valid SQL.
            listaNifs.RemoveAll(x => x == 0);
            if (!listaNifs.Any())
                listaNifs.Add(-1);

            var tablePorNIF = DALIDENT.DB.Select(DALIDENT.IdentAluno.Columns.Pk_IdentAluno, DALIDENT.IdentAluno.Columns.NumeroProcesso, DALIDENT.IdentAluno.Columns.NFiscal).From(DALIDENT.IdentAluno.Schema).Where(DALIDENT.IdentAluno.Columns.NFiscal).In(listaNifs).ExecuteDataSet().Tables[0];

            var listaBis = listaNIFeBi.Select(x => x.BI).ToList();
            listaBis.RemoveAll(x => string.IsNullOrWhiteSpace(x));
            if (!listaBis.Any())
                listaBis.Add("SOPARANAOREBENTAR");

            var tablePorDoc = DALIDENT.DB.Select(DALIDENT.IdentAluno.Columns.Pk_IdentAluno, DALIDENT.IdentAluno.Columns.NumeroProcesso, DALIDENT.IdentAluno.Columns.OutroDocIdent).From(DALIDENT.IdentAluno.Schema).Where(DALIDENT.IdentAluno.Columns.OutroDocIdent).In(listaBis).ExecuteDataSet().Tables[0];
            
            var listaBis8Digitos = listaNIFeBi.Select(x => x.BI8Digitos()).ToList();
            listaBis8Digitos.RemoveAll(x => string.IsNullOrWhiteSpace(x));
            if (!listaBis8Digitos.Any())
                listaBis8Digitos.Add("SOPARANAOREBENTAR");

            // Built as raw SQL: each prefix becomes OutroDocIdent like 'prefix%' joined by or,
            // with single quotes doubled, so "12345678" matches any value starting with it and a
            // short value such as "1234" matches more widely. The selected column is cut to eight
            // characters and aliased back to OutroDocIdent, which the loop below reads by that
            // literal name.
            var tablePorDoc8Dig = (SQL.Q(InovarMais.Core.Shared.BdItem.MudancaEscola, DALIDENT.DB.Select(DALIDENT.IdentAluno.Columns.Pk_IdentAluno, DALIDENT.IdentAluno.Columns.NumeroProcesso, "LEFT(" + DALIDENT.IdentAluno.Columns.OutroDocIdent + ", 8) OutroDocIdent").From(DALIDENT.IdentAluno.Schema).BuildSqlStatement()
                                        + " Where " + string.Join(" or ", listaBis8Digitos.Select(x => DALIDENT.IdentAluno.Columns.OutroDocIdent + " like '" + x.Replace("'", "''") + "%'"))));

            // NIF hits leave BI null and document hits leave NIF at 0; no duplicates are removed
            // across the three loops.
            foreach(DataRow rowPorNif in tablePorNIF.Rows)
                results.Add(new NIFeBi { NIF = rowPorNif.Try<int>(DALIDENT.IdentAluno.Columns.NFiscal, 0), IdAluno = rowPorNif.Try<int>(DALIDENT.IdentAluno.Columns.Pk_IdentAluno, 0), Processo = rowPorNif.Try<int>(DALIDENT.IdentAluno.Columns.NumeroProcesso, 0) });

            foreach (DataRow rowPorBi in tablePorDoc.Rows)
                results.Add(new NIFeBi { BI = rowPorBi.Try<string>(DALIDENT.IdentAluno.Columns.OutroDocIdent), IdAluno = rowPorBi.Try<int>(DALIDENT.IdentAluno.Columns.Pk_IdentAluno, 0), Processo = rowPorBi.Try<int>(DALIDENT.IdentAluno.Columns.NumeroProcesso, 0) });

            foreach (DataRow rowPorBi in tablePorDoc8Dig.Rows)
                results.Add(new NIFeBi { BI = rowPorBi.Try<string>("OutroDocIdent"), IdAluno = rowPorBi.Try<int>(DALIDENT.IdentAluno.Columns.Pk_IdentAluno, 0), Processo = rowPorBi.Try<int>(DALIDENT.IdentAluno.Columns.NumeroProcesso, 0) });

            return results;
        }
    }
}
