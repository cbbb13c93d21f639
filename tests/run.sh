#!/usr/bin/env bash
# Builds the program, the DevExpress stand-in and the tests, and runs the tests under Mono.
# The MES tests need the local MariaDB: it is started when it isn't running, and the database and
# user that src/Env.ini names are created (the tests load stubs/mes/mes_schema.sql into it).
set -eu
cd "$(dirname "$0")/.."
if ! mysqladmin -uroot status >/dev/null 2>&1; then
  service mariadb start || service mysql start
  for i in $(seq 30); do mysqladmin -uroot status >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -uroot -e "CREATE DATABASE IF NOT EXISTS mes CHARACTER SET utf8mb4;
  CREATE USER IF NOT EXISTS 'pop'@'127.0.0.1' IDENTIFIED BY 'pop';
  GRANT ALL ON mes.* TO 'pop'@'127.0.0.1';"
dotnet test SOLMERIO.sln
