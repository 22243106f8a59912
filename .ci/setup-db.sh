#!/usr/bin/env bash
# Starts Debian's PostgreSQL cluster and creates the service's database (run as root; idempotent):
#   127.0.0.1:5432, database rensaren, role rensaren / password rensaren, schema and seed data of db/schema.sql, then db/NNN_*.sql.
set -euo pipefail
cd "$(dirname "$0")/.."
V=$(ls /usr/lib/postgresql | sort -n | tail -1)
pg_lsclusters -h | grep -q "^$V main" || pg_createcluster "$V" main
pg_ctlcluster "$V" main start 2>/dev/null || true
for i in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
psql() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }
[ "$(psql "-c \"SELECT 1 FROM pg_roles WHERE rolname = 'rensaren'\"")" = 1 ] || psql "-c \"CREATE ROLE rensaren LOGIN PASSWORD 'rensaren'\""
[ "$(psql "-c \"SELECT 1 FROM pg_database WHERE datname = 'rensaren'\"")" = 1 ] || psql "-c \"CREATE DATABASE rensaren OWNER rensaren\""
# db/schema.sql first, then the tables of each part (db/NNN_*.sql), in order; the parts' files twice, since a
# part's file adds its columns to tables that a later part's file creates (each file loads twice): on a new database
# the first pass skips the statements whose tables come later, the second one stops at any error.
for f in db/schema.sql db/[0-9]*.sql; do
  PGOPTIONS="-c client_min_messages=error" PGPASSWORD=rensaren command psql -q -h 127.0.0.1 -U rensaren -d rensaren -f "$f" >/dev/null 2>&1 || true
done
for f in db/schema.sql db/[0-9]*.sql db/[0-9]*.sql; do
  PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=rensaren command psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U rensaren -d rensaren -f "$f"
done
