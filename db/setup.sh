#!/bin/sh
# Starts this machine's PostgreSQL and loads the MES database "mes" (user mes, password mes) anew:
# schema, stored procedures and sample data.
set -e
export PGOPTIONS="-c client_min_messages=warning"
cd "$(dirname "$0")"
pg_lsclusters -h | grep -q . || pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main
service postgresql start
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
select 'create role mes login password ''mes''' where not exists (select 1 from pg_roles where rolname = 'mes')
\gexec
drop database if exists mes;
create database mes owner mes;
SQL
PGPASSWORD=mes psql -h localhost -U mes -d mes -q -v ON_ERROR_STOP=1 -f schema.sql -f procedures.sql -f data.sql
