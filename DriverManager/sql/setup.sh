#!/usr/bin/env bash
# Starts PostgreSQL and makes the davp database (role davp, password davp, 127.0.0.1:5432) with
# schema dbo from davp.sql and its sample rows. Safe to run again: the role and database are kept,
# the schema is loaded afresh. Run as root (or a user that can `su postgres`).
set -eo pipefail
cd "$(dirname "$0")"
service postgresql start >/dev/null
su postgres -c "psql -qtAX -v ON_ERROR_STOP=1" <<'SQL'
DO $$ BEGIN
  IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'davp') THEN CREATE ROLE davp LOGIN PASSWORD 'davp'; END IF;
END $$;
SELECT 'CREATE DATABASE davp OWNER davp' WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = 'davp')\gexec
ALTER DATABASE davp SET search_path TO dbo, public;
SQL
PGPASSWORD=davp PGOPTIONS="-c client_min_messages=warning" psql -h 127.0.0.1 -U davp -d davp -qtAX -v ON_ERROR_STOP=1 -f davp.sql
echo "davp database ready on 127.0.0.1:5432 (user davp)"
