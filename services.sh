#!/usr/bin/env bash
# Starts the project's own MariaDB (own data folder, loopback only) and the SQL Server stand-in,
# and loads the Insight database from Database/ when it is absent.
#   bash services.sh start | stop | reload
set -euo pipefail
cd "$(dirname "$0")"
DB_DIR=${INSIGHT_DB_DIR:-/tmp/insight-mariadb}
DB_PORT=${INSIGHT_DB_PORT:-3307}
SOCK="$DB_DIR/mysqld.sock"
sql() { mariadb --socket="$SOCK" -uroot "$@"; }

start_mariadb() {
	if [ -S "$SOCK" ] && sql -e 'SELECT 1' >/dev/null 2>&1; then return; fi
	if [ ! -d "$DB_DIR/data/mysql" ]; then
		mkdir -p "$DB_DIR/data"
		mariadb-install-db --no-defaults --user="$(id -un)" --datadir="$DB_DIR/data" --auth-root-authentication-method=socket >"$DB_DIR/install.log" 2>&1
	fi
	mariadbd --no-defaults --user="$(id -un)" --datadir="$DB_DIR/data" --socket="$SOCK" --pid-file="$DB_DIR/mysqld.pid" \
		--bind-address=127.0.0.1 --port="$DB_PORT" --lower-case-table-names=1 \
		--character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
		--log-error="$DB_DIR/error.log" >/dev/null 2>&1 &
	for _ in $(seq 1 60); do
		sql -e 'SELECT 1' >/dev/null 2>&1 && break
		sleep 0.5
	done
	sql -e "CREATE USER IF NOT EXISTS 'insight'@'127.0.0.1' IDENTIFIED BY 'insight';
		CREATE USER IF NOT EXISTS 'insight'@'localhost' IDENTIFIED BY 'insight';
		GRANT ALL ON *.* TO 'insight'@'127.0.0.1' WITH GRANT OPTION;
		GRANT ALL ON *.* TO 'insight'@'localhost' WITH GRANT OPTION;"
}

load_database() {
	for f in Database/*.sql; do
		[ -e "$f" ] || continue
		sql < "$f"
	done
}

case "${1:-start}" in
	start)
		start_mariadb
		if ! sql -N -e "SELECT 1 FROM information_schema.tables WHERE table_schema='meta' AND table_name='config'" | grep -q 1; then
			load_database
		fi
		;;
	reload)
		start_mariadb
		sql -e 'DROP DATABASE IF EXISTS scn; DROP DATABASE IF EXISTS sln; DROP DATABASE IF EXISTS meta;'
		load_database
		;;
	stop)
		[ -f "$DB_DIR/mysqld.pid" ] && kill "$(cat "$DB_DIR/mysqld.pid")" || true
		;;
esac
