#!/usr/bin/env bash
# Stand-in for SQL Server: starts a private PostgreSQL cluster on localhost (as the postgres user,
# since PostgreSQL refuses root), then creates the database anew with compat.sql and db/schema.sql.
# Installs postgresql with apt-get where the machine lacks it.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=55432
data=/tmp/alvabex-pgdata
if ! ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
bin=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)
as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if [ ! -f "$data/PG_VERSION" ]; then
  mkdir -p "$data"; [ "$(id -u)" = 0 ] && chown postgres "$data"
  as_postgres "$bin/initdb" -D "$data" -U postgres --auth=trust >/dev/null
fi
if ! as_postgres "$bin/pg_ctl" -D "$data" status >/dev/null 2>&1; then
  as_postgres "$bin/pg_ctl" -D "$data" -l "$data/log" -w \
    -o "-p $port -k /tmp -c listen_addresses=localhost" start >/dev/null
fi
export PGOPTIONS="-c client_min_messages=warning"
psql="psql -q -v ON_ERROR_STOP=1 -h localhost -p $port -U postgres"
$psql -d postgres -c "drop database if exists alvabex" -c "create database alvabex"
$psql -d alvabex -f "$here/compat.sql" -f "$here/../../db/schema.sql"
