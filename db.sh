#!/usr/bin/env bash
# Starts MariaDB on this machine, makes the database and its user, and loads the schemas that
# ship with the code: 004_ObtaTo/sql and stubs/IxleVan.Client.DataService/sql, in name order.
# Settings as in the tests' and the program's .config: server 127.0.0.1, database obtato,
# user obtato, password obtato.
set -uo pipefail
cd "$(dirname "$0")"

if ! mysqladmin ping --silent >/dev/null 2>&1; then
    service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 1 30); do
        mysqladmin ping --silent >/dev/null 2>&1 && break
        sleep 1
    done
fi
mysqladmin ping --silent >/dev/null 2>&1 || { echo "MariaDB did not start"; exit 1; }

mysql -uroot <<'SQL' || exit 1
DROP DATABASE IF EXISTS obtato;
CREATE DATABASE obtato DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'obtato'@'127.0.0.1' IDENTIFIED BY 'obtato';
CREATE USER IF NOT EXISTS 'obtato'@'localhost' IDENTIFIED BY 'obtato';
GRANT ALL PRIVILEGES ON obtato.* TO 'obtato'@'127.0.0.1';
GRANT ALL PRIVILEGES ON obtato.* TO 'obtato'@'localhost';
FLUSH PRIVILEGES;
SQL

for f in 004_ObtaTo/sql/*.sql stubs/IxleVan.Client.DataService/sql/*.sql; do
    [ -f "$f" ] || continue
    mysql -uroot --default-character-set=utf8mb4 obtato < "$f" || { echo "loading $f failed"; exit 1; }
done
