#!/usr/bin/env bash
# Database stand-in: the program was written for SQL Server; here a local MariaDB server (Debian's
# mariadb-server) serves the connection string of src/App.config. Installs it when missing, starts
# it on 127.0.0.1:3306 with its data under /tmp, and creates the connection string's user.
# Usage: bash stubs/mariadb.sh   (does nothing when a server already answers)
set -eu
DIR=${MARIADB_DIR:-/tmp/zarzadzaniehotelem-mariadb}
if ! command -v mariadbd >/dev/null && [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
export PATH="$PATH:/usr/sbin"
if mysqladmin --socket="$DIR/mysqld.sock" ping >/dev/null 2>&1; then exit 0; fi
mkdir -p "$DIR"
[ -d "$DIR/data/mysql" ] || mariadb-install-db --user=root --datadir="$DIR/data" >/dev/null
mariadbd --no-defaults --datadir="$DIR/data" --socket="$DIR/mysqld.sock" --pid-file="$DIR/mysqld.pid" \
    --port=3306 --bind-address=127.0.0.1 --user=root \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_unicode_ci \
    --old-mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS >"$DIR/mysqld.log" 2>&1 &
for _ in $(seq 60); do
    mysqladmin --socket="$DIR/mysqld.sock" ping >/dev/null 2>&1 && break
    sleep 1
done
mysqladmin --socket="$DIR/mysqld.sock" ping >/dev/null
mariadb --socket="$DIR/mysqld.sock" -uroot <<'SQL'
CREATE USER IF NOT EXISTS 'hotel'@'localhost' IDENTIFIED BY 'hotel';
CREATE USER IF NOT EXISTS 'hotel'@'127.0.0.1' IDENTIFIED BY 'hotel';
GRANT ALL PRIVILEGES ON *.* TO 'hotel'@'localhost';
GRANT ALL PRIVILEGES ON *.* TO 'hotel'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
