#!/usr/bin/env bash
# Makes the sample database sample1 and its user sample1 afresh on the local MariaDB, then loads mysql.sql.
set -e
cd "$(dirname "$0")"
mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql <<'SQL'
DROP DATABASE IF EXISTS sample1;
CREATE DATABASE sample1;
DROP USER IF EXISTS 'sample1'@'localhost';
CREATE USER 'sample1'@'localhost' IDENTIFIED BY 'sample1';
GRANT ALL PRIVILEGES ON sample1.* TO 'sample1'@'localhost';
SQL
mysql sample1 < mysql.sql
