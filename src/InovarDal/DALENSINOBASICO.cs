/*
 * Maps the Turma, Matricula and AvaliacaoMatriculaTurma tables onto the SubSonic ActiveRecord
 * model, so queries can be built as DB.Select().From(...).InnerJoin(...).Where(...). Each class
 * builds one static schema listing its columns with their .NET types. Those types decide how
 * values given to Where are converted before binding, and the first column listed serves as the
 * key. The ...Column accessors hand out schema columns for joins, and the nested Columns structs
 * give the names used in Where.
 */
using InovarMais.Core;
using InovarMais.Core.Shared;
using SubSonic;

namespace InovarDal.DALENSINOBASICO
{
    /// <summary>
    /// With no column names the built query selects every column (SELECT *).
    /// </summary>
    public static class DB
    {
        public static Select Select(params string[] columns) { return new Select(columns); }
    }

    public static class Tables
    {
        public const string AvaliacaoMatriculaTurma = "AvaliacaoMatriculaTurma";
    }

    public class Turma : ActiveRecord<Turma>
    {
        /// <summary>
        /// Built once when Turma is first used, so the connection string (ALVABEX_CONNECTION or its
        /// fallback) is read then, and later changes to the variable are not seen.
        /// </summary>
        public static readonly TableSchema.Table Schema = new TableSchema.Table("Turma", SQL.GetConnectionString(BdItem.InovarMais),
            (Columns.Pk_Turma, typeof(int)), (Columns.Fk_Escola, typeof(int)), (Columns.AnoLectivo, typeof(int)));

        public Turma() : base(Schema) { }

        /// <summary>
        /// For example, DB.Select().From(Matricula.Schema).InnerJoin(Turma.Pk_TurmaColumn,
        /// Matricula.Fk_TurmaColumn) adds " INNER JOIN Turma ON Turma.Pk_Turma =
        /// Matricula.Fk_Turma".
        /// </summary>
        public static TableSchema.TableColumn Pk_TurmaColumn { get { return Schema.GetColumn(Columns.Pk_Turma); } }

        public struct Columns
        {
            public const string Pk_Turma = "Pk_Turma";
            public const string Fk_Escola = "Fk_Escola";
            public const string AnoLectivo = "AnoLectivo";
        }
    }

    public class Matricula : ActiveRecord<Matricula>
    {
        /// <summary>
        /// Fk_Turma is named by a literal here, matched case-insensitively by GetColumn; EscalaoAse
        /// and TransitaExtenso are strings, so numbers compared with them are bound as text.
        /// </summary>
        public static readonly TableSchema.Table Schema = new TableSchema.Table("Matricula", SQL.GetConnectionString(BdItem.InovarMais),
            (Columns.Pk_Matricula, typeof(int)), ("Fk_Turma", typeof(int)), (Columns.Fk_Aluno, typeof(int)), (Columns.Fk_SituacaoDaMatricula, typeof(int)),
            (Columns.Fk_Nivel, typeof(int)), (Columns.EscalaoAbonoFamilia, typeof(int)), (Columns.EscalaoAse, typeof(string)), (Columns.TransitaExtenso, typeof(string)));

        public Matricula() : base(Schema) { }

        public static TableSchema.TableColumn Fk_TurmaColumn { get { return Schema.GetColumn("Fk_Turma"); } }

        public struct Columns
        {
            public const string Pk_Matricula = "Pk_Matricula";
            public const string Fk_Aluno = "Fk_Aluno";
            public const string Fk_SituacaoDaMatricula = "Fk_SituacaoDaMatricula";
            public const string Fk_Nivel = "Fk_Nivel";
            public const string EscalaoAbonoFamilia = "EscalaoAbonoFamilia";
            public const string EscalaoAse = "EscalaoAse";
            public const string TransitaExtenso = "TransitaExtenso";
        }
    }

    public class AvaliacaoMatriculaTurma : ActiveRecord<AvaliacaoMatriculaTurma>
    {
        public static readonly TableSchema.Table Schema = new TableSchema.Table(Tables.AvaliacaoMatriculaTurma, SQL.GetConnectionString(BdItem.InovarMais),
            ("Pk_AvaliacaoMatriculaTurma", typeof(int)), ("Fk_Turma", typeof(int)), (Columns.Fk_Matricula, typeof(int)), (Columns.Fk_AvaliacaoMatricula, typeof(int)));

        public AvaliacaoMatriculaTurma() : base(Schema) { }

        public static TableSchema.TableColumn Fk_TurmaColumn { get { return Schema.GetColumn("Fk_Turma"); } }

        public struct Columns
        {
            public const string Fk_Matricula = "Fk_Matricula";
            public const string Fk_AvaliacaoMatricula = "Fk_AvaliacaoMatricula";
        }
    }
}
