/*
 * Maps the MISI school tables: Escolas_Misi, with each school's code, grouping and parish, and
 * EscolasPrivado_Misi, which holds only a code. Records load by key or by a column value on
 * construction, and the collection classes load whole tables through Load().
 */
using InovarMais.Core;
using InovarMais.Core.Shared;
using SubSonic;

namespace InovarDal.DALMISI
{
    public static class DB
    {
        public static Select Select(params string[] columns) { return new Select(columns); }
    }

    public class Escolas_Misi : ActiveRecord<Escolas_Misi>
    {
        /// <summary>
        /// Cod_Escola is listed first, so it is the key that new Escolas_Misi(code) looks up.
        /// </summary>
        public static readonly TableSchema.Table Schema = new TableSchema.Table("Escolas_MISI", SQL.GetConnectionString(BdItem.InovarMais),
            (Columns.Cod_Escola, typeof(int)), (Columns.Agrup_Id, typeof(int)), (Columns.Freguesia, typeof(string)));

        public Escolas_Misi() : base(Schema) { }
        public Escolas_Misi(object keyID) : base(Schema, keyID) { }
        public Escolas_Misi(string columnName, object columnValue) : base(Schema, columnName, columnValue) { }

        public int Cod_Escola { get { return GetColumnValue<int>(Columns.Cod_Escola); } }
        public int Agrup_Id { get { return GetColumnValue<int>(Columns.Agrup_Id); } }
        /// <summary>
        /// Agrup_Id reads a null column as 0, so this is how a school with no grouping is told
        /// apart from one with grouping 0.
        /// </summary>
        public bool Agrup_IdHasValue { get { return HasValue(Columns.Agrup_Id); } }
        public string Freguesia { get { return GetColumnValue<string>(Columns.Freguesia); } }

        public struct Columns
        {
            public const string Cod_Escola = "Cod_Escola";
            public const string Agrup_Id = "Agrup_Id";
            public const string Freguesia = "Freguesia";
        }
    }

    public class Escolas_MisiCollection : ActiveList<Escolas_Misi, Escolas_MisiCollection> { }

    public class EscolasPrivado_Misi : ActiveRecord<EscolasPrivado_Misi>
    {
        /// <summary>
        /// Its one column, Codigo, is also its key, and because it is a string a numeric code is
        /// bound as text, so 1234 becomes "1234".
        /// </summary>
        public static readonly TableSchema.Table Schema = new TableSchema.Table("EscolasPrivado_MISI", SQL.GetConnectionString(BdItem.InovarMais),
            (Columns.Codigo, typeof(string)));

        public EscolasPrivado_Misi() : base(Schema) { }
        public EscolasPrivado_Misi(object keyID) : base(Schema, keyID) { }
        public EscolasPrivado_Misi(string columnName, object columnValue) : base(Schema, columnName, columnValue) { }

        public string Codigo { get { return GetColumnValue<string>(Columns.Codigo); } }

        public struct Columns
        {
            public const string Codigo = "Codigo";
        }
    }

    public class EscolasPrivado_MisiCollection : ActiveList<EscolasPrivado_Misi, EscolasPrivado_MisiCollection> { }
}
