#!/usr/bin/env bash
# Installs MariaDB from Debian's packages where it is missing, starts it, and creates the
# database and user that the tests and the example use by default (run as root).
set -euo pipefail
if ! command -v mariadbd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS autoprov_test;
CREATE USER IF NOT EXISTS 'autoprov'@'localhost' IDENTIFIED BY 'autoprov';
GRANT ALL PRIVILEGES ON autoprov_test.* TO 'autoprov'@'localhost';
SQL
