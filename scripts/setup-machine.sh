#!/usr/bin/env bash
# Installs what the build, the tests and the programs need on a fresh Debian machine (Mono,
# PostgreSQL 15 with its contrib extensions, the locale data), makes the Windows locale names that
# the given migration SQL names exist, starts PostgreSQL and creates the role and the databases.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
SUDO=""; [ "$(id -u)" = 0 ] || SUDO="sudo"

need=()
command -v mono >/dev/null 2>&1 || need+=(mono-complete)
[ -x /usr/lib/postgresql/15/bin/postgres ] || need+=(postgresql postgresql-contrib)
[ -d /usr/share/i18n/locales ] || need+=(locales)
if [ ${#need[@]} -gt 0 ]; then
  $SUDO apt-get update -q
  $SUDO apt-get install -y -q --no-install-recommends "${need[@]}" </dev/null
fi

# The migrations create collations with Windows locale names (CREATE COLLATION ... LOCALE='Polish_Poland').
while IFS=: read -r name source; do
  locale -a 2>/dev/null | grep -qxF "$name" || $SUDO localedef -i "$source" -f UTF-8 "$name"
done <<'LOCALES'
Polish_Poland:pl_PL
German_Germany:de_DE
English_United States:en_US
Spanish_Spain:es_ES
Bulgarian_Bulgaria:bg_BG
Lithuanian_Lithuania:lt_LT
Portuguese_Brazil:pt_BR
LOCALES

if ! pg_lsclusters -h 2>/dev/null | grep -q '^15 '; then $SUDO pg_createcluster 15 main; fi
pg_lsclusters -h | grep -q '^15 main .* online' || $SUDO pg_ctlcluster 15 main start
for i in $(seq 30); do pg_isready -q -h localhost && break; sleep 1; done

PGUSER_NAME=${TALLAREL_DB_USER:-tallarel}
PGPASS=${TALLAREL_DB_PASSWORD:-tallarel}
as_postgres() { if [ "$(id -u)" = 0 ]; then su postgres -c "$1"; else sudo -u postgres sh -c "$1"; fi; }
as_postgres "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='$PGUSER_NAME'\" | grep -q 1 || psql -c \"CREATE ROLE $PGUSER_NAME LOGIN SUPERUSER PASSWORD '$PGPASS'\""
# The tests start the service (four contexts, its schedulers and hosts, about 30 connections each
# time) beside the other tests: more than PostgreSQL's default of 100 connections.
if [ "$(as_postgres "psql -tAc 'SHOW max_connections'")" -lt 300 ]; then
  as_postgres "psql -qc 'ALTER SYSTEM SET max_connections = 300'"
  $SUDO pg_ctlcluster 15 main restart
  for i in $(seq 30); do pg_isready -q -h localhost && break; sleep 1; done
fi
for db in nvision nvision_test; do
  as_postgres "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='$db'\" | grep -q 1 || createdb -O $PGUSER_NAME $db"
done
# The Helpdesk initial migration tool (Tallarel.Helpdesk.InitialMigration) connects to 127.0.0.1 as the role that the nVision
# installation creates, with the password its code names.
as_postgres "psql -q -v ON_ERROR_STOP=1" <<'SQL'
DO $$ BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'nVision') THEN
    CREATE ROLE "nVision" LOGIN SUPERUSER PASSWORD '<DB_PASSWORD>';
  END IF;
END $$;
SQL
