-- The product's tables that the DAL classes (InovarDal.DALIDENT, DALMISI, DALENSINOBASICO) and Listas read.
create table IdentAluno (
    Pk_IdentAluno int primary key,
    NumeroProcesso int,
    NFiscal int,
    OutroDocIdent varchar(30)
);
create table EscolasAgrupamento (
    Pk_EscolaAgrupamento int primary key,
    CodigoEscolaMISI varchar(10),
    Activa boolean not null default true
);
create table Agrupamentos_MISI (
    Cod_Agrupamento int primary key,
    Concelho varchar(10)
);
create table Escolas_MISI (
    Cod_Escola int primary key,
    Agrup_Id int,
    Freguesia varchar(10)
);
create table EscolasPrivado_MISI (
    Codigo varchar(10) primary key
);
create table Cursos_MISI (
    Cod_Curso int primary key,
    Designacao varchar(200)
);
create table Turma (
    Pk_Turma int primary key,
    Fk_Escola int,
    AnoLectivo int
);
create table Matricula (
    Pk_Matricula int primary key,
    Fk_Turma int,
    Fk_Aluno int,
    Fk_SituacaoDaMatricula int,
    Fk_Nivel int,
    EscalaoAbonoFamilia int,
    EscalaoAse varchar(10),
    TransitaExtenso varchar(50)
);
create table AvaliacaoMatriculaTurma (
    Pk_AvaliacaoMatriculaTurma int primary key,
    Fk_Turma int,
    Fk_Matricula int,
    Fk_AvaliacaoMatricula int
);
