#!/bin/bash
# Makes the databases anew and loads the tables, then every procedure file of db/.
set -e
cd "$(dirname "$0")"
mariadb -u root <<'SQL'
DROP DATABASE IF EXISTS NH_CRM; DROP DATABASE IF EXISTS DIServices; DROP DATABASE IF EXISTS Sales;
DROP DATABASE IF EXISTS Campaign; DROP DATABASE IF EXISTS EDetailing; DROP DATABASE IF EXISTS RCPA;
CREATE USER IF NOT EXISTS 'crm'@'127.0.0.1' IDENTIFIED BY 'crm_local';
CREATE USER IF NOT EXISTS 'crm'@'localhost' IDENTIFIED BY 'crm_local';
GRANT ALL PRIVILEGES ON *.* TO 'crm'@'127.0.0.1';
GRANT ALL PRIVILEGES ON *.* TO 'crm'@'localhost';
SQL
mariadb -u root < tables.sql
for f in *.sql; do
  [ "$f" = tables.sql ] || mariadb -u root NH_CRM < "$f"
done
