#!/usr/bin/env bash
# Starts PostgreSQL and makes sure the database $1 (default evdenia) exists with its schema and seed.
# With "fresh" as $2 the schema is dropped and created again.
set -e
DB=${1:-evdenia}
HERE=$(cd "$(dirname "$0")/.." && pwd)
pg_ctlcluster 15 main start > /dev/null 2>&1 || true
for i in $(seq 30); do pg_isready -h 127.0.0.1 -q && break; sleep 1; done
psql_su() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }
[ "$(psql_su "-c \"SELECT 1 FROM pg_roles WHERE rolname='evdenia'\"")" = 1 ] || psql_su "-c \"CREATE ROLE evdenia LOGIN PASSWORD 'evdenia'\""
[ "$(psql_su "-c \"SELECT 1 FROM pg_database WHERE datname='$DB'\"")" = 1 ] || su postgres -c "createdb -O evdenia $DB"
export PGPASSWORD=evdenia
run() { psql -h 127.0.0.1 -U evdenia -d "$DB" -v ON_ERROR_STOP=1 -q "$@"; }
if [ "$2" = fresh ]; then run -c "DROP SCHEMA IF EXISTS dbo CASCADE"; fi
if [ "$(run -At -c "SELECT 1 FROM pg_namespace WHERE nspname='dbo'")" != 1 ]; then
  run -f "$HERE/001_SYTAREXEvdeniaModelo/Database/schema.sql"
  run -f "$HERE/001_SYTAREXEvdeniaModelo/Database/seed.sql"
fi
