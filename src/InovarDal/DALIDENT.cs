/*
 * Maps the IdentAluno and EscolasAgrupamento tables onto the SubSonic ActiveRecord model. A record
 * loads on construction, either by its key (the first schema column) or by the first row whose
 * given column equals a value. When nothing matches, the record stays IsNew and its typed getters
 * return 0 or null. EscolasAgrupamentoCollection.Load() reads every row of the table.
 */
using InovarMais.Core;
using InovarMais.Core.Shared;
using SubSonic;

namespace InovarDal.DALIDENT
{
    public static class DB
    {
        public static Select Select(params string[] columns) { return new Select(columns); }
    }

    public class IdentAluno : ActiveRecord<IdentAluno>
    {
        /// <summary>
        /// NFiscal is an int while OutroDocIdent is a string, so a value looked up through NFiscal
        /// must convert to a number; a value like "PT123" makes that conversion throw.
        /// </summary>
        public static readonly TableSchema.Table Schema = new TableSchema.Table("IdentAluno", SQL.GetConnectionString(BdItem.InovarMais),
            (Columns.Pk_IdentAluno, typeof(int)), (Columns.NumeroProcesso, typeof(int)), (Columns.NFiscal, typeof(int)), (Columns.OutroDocIdent, typeof(string)));

        public IdentAluno() : base(Schema) { }
        public IdentAluno(object keyID) : base(Schema, keyID) { }
        /// <summary>
        /// Loads the first row where columnName equals columnValue; if several rows match, the rest
        /// are ignored.
        /// </summary>
        public IdentAluno(string columnName, object columnValue) : base(Schema, columnName, columnValue) { }

        /// <summary>
        /// Gives 0 when no row was loaded, so check IsNew before trusting it.
        /// </summary>
        public int Pk_IdentAluno { get { return GetColumnValue<int>(Columns.Pk_IdentAluno); } }

        public struct Columns
        {
            public const string Pk_IdentAluno = "Pk_IdentAluno";
            public const string NumeroProcesso = "NumeroProcesso";
            public const string NFiscal = "NFiscal";
            public const string OutroDocIdent = "OutroDocIdent";
        }
    }

    public class EscolasAgrupamento : ActiveRecord<EscolasAgrupamento>
    {
        public static readonly TableSchema.Table Schema = new TableSchema.Table("EscolasAgrupamento", SQL.GetConnectionString(BdItem.InovarMais),
            (Columns.Pk_EscolaAgrupamento, typeof(int)), (Columns.CodigoEscolaMISI, typeof(string)), (Columns.Activa, typeof(bool)));

        public EscolasAgrupamento() : base(Schema) { }
        public EscolasAgrupamento(object keyID) : base(Schema, keyID) { }
        public EscolasAgrupamento(string columnName, object columnValue) : base(Schema, columnName, columnValue) { }

        public int Pk_EscolaAgrupamento { get { return GetColumnValue<int>(Columns.Pk_EscolaAgrupamento); } }
        public string CodigoEscolaMISI { get { return GetColumnValue<string>(Columns.CodigoEscolaMISI); } }

        public struct Columns
        {
            public const string Pk_EscolaAgrupamento = "Pk_EscolaAgrupamento";
            public const string CodigoEscolaMISI = "CodigoEscolaMISI";
            public const string Activa = "Activa";
        }
    }

    public class EscolasAgrupamentoCollection : ActiveList<EscolasAgrupamento, EscolasAgrupamentoCollection> { }
}
