-- Stand-in for SQL Server: the two T-SQL pieces that the project's own SQL uses, on PostgreSQL.
create or replace function isnull(anyelement, anyelement) returns anyelement
    language sql immutable as 'select coalesce($1, $2)';
create collation if not exists database_default from "C";
