#!/usr/bin/env bash
# Sourced by test.sh and start.sh: starts PostgreSQL 15 when it is down, loads the host's schema
# and the stand-ins' tables (with the doctor account) into the database "sylenor" of the role
# "sylenor", and exports SYLENOR_DB, the setting the host's stand-ins connect with.
as_postgres() { if [ "$(id -u)" -eq 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi; }
if ! command -v pg_ctlcluster >/dev/null; then
  SUDO=""; [ "$(id -u)" -eq 0 ] || SUDO=sudo
  $SUDO apt-get update -qq && DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq postgresql
fi
if ! pg_lsclusters -h | grep -q online; then
  if [ "$(id -u)" -eq 0 ]; then pg_ctlcluster 15 main start; else sudo pg_ctlcluster 15 main start; fi
fi
as_postgres psql -q -v ON_ERROR_STOP=1 <<'SQL'
select 'create role sylenor login password ''sylenor''' where not exists (select from pg_roles where rolname = 'sylenor') \gexec
select 'create database sylenor owner sylenor' where not exists (select from pg_database where datname = 'sylenor') \gexec
SQL
for f in db/schema.sql stubs/SylenorServer/sylenor.sql; do
  PGPASSWORD=sylenor PGOPTIONS='-c client_min_messages=warning' psql -q -v ON_ERROR_STOP=1 -h localhost -U sylenor -d sylenor -f "$f"
done
export SYLENOR_DB="Host=localhost;Database=sylenor;Username=sylenor;Password=sylenor"
