#!/usr/bin/env bash
# Starts the project's own MariaDB (own data folder, loopback only) and the SQL Server stand-in,
# and loads the Insight database from Database/ when it is absent.
#   bash services.sh start | stop | reload
set -euo pipefail
cd "$(dirname "$0")"
DB_DIR=${INSIGHT_DB_DIR:-/tmp/insight-mariadb}
DB_PORT=${INSIGHT_DB_PORT:-3307}
SQL_PORT=${INSIGHT_SQL_PORT:-11433}
SQL_DLL=stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll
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

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$SQL_PORT") 2>/dev/null; }

start_sqlserver() {
	if listening; then
		# A rebuilt stand-in replaces the running one.
		[ "$SQL_DLL" -nt "$DB_DIR/sqlserver.pid" ] || return 0
		kill "$(cat "$DB_DIR/sqlserver.pid")" 2>/dev/null || true
		while listening; do sleep 0.2; done
	fi
	[ -f "$SQL_DLL" ] || dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q >/dev/null
	# Inherited descriptors (a caller's flock) are closed so the server does not hold them.
	(
		for fd in /proc/$BASHPID/fd/*; do fd=${fd##*/}; [ "$fd" -gt 2 ] && eval "exec $fd>&-"; done
		INSIGHT_SQL_PORT="$SQL_PORT" INSIGHT_DB_PORT="$DB_PORT" exec setsid dotnet "$SQL_DLL" >>"$DB_DIR/sqlserver.log" 2>&1 </dev/null
	) &
	echo $! >"$DB_DIR/sqlserver.pid"
	for _ in $(seq 1 60); do
		listening && return
		sleep 0.5
	done
	echo "SQL Server stand-in did not start (see $DB_DIR/sqlserver.log)" >&2
	return 1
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
		start_sqlserver
		# The folder of the seeded "Package Path" setting, where scenario packages are written.
		mkdir -p /tmp/insight-packages
		;;
	reload)
		start_mariadb
		sql -e 'DROP DATABASE IF EXISTS scn; DROP DATABASE IF EXISTS sln; DROP DATABASE IF EXISTS meta;'
		load_database
		start_sqlserver
		;;
	stop)
		[ -f "$DB_DIR/sqlserver.pid" ] && kill "$(cat "$DB_DIR/sqlserver.pid")" 2>/dev/null || true
		[ -f "$DB_DIR/mysqld.pid" ] && kill "$(cat "$DB_DIR/mysqld.pid")" || true
		;;
esac
