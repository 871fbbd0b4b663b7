#!/usr/bin/env bash
# Starts a private MariaDB in Oracle mode on 127.0.0.1:3306 (data in /tmp/checkup-db) unless one answers.
D=${CHECKUP_DB_DIR:-/tmp/checkup-db}
mariadb -h127.0.0.1 -P3306 -uroot -e 'select 1' >/dev/null 2>&1 && exit 0
if [ ! -d "$D/mysql" ]; then
  mkdir -p "$D" && mariadb-install-db --user=root --datadir="$D" --auth-root-authentication-method=normal >/dev/null || exit 1
fi
mariadbd --no-defaults --datadir="$D" --socket="$D/sock" --port=3306 --bind-address=127.0.0.1 \
  --sql-mode=ORACLE --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
  --lower-case-table-names=1 --user=root >"$D.log" 2>&1 &
for i in $(seq 60); do
  mariadb -h127.0.0.1 -P3306 -uroot -e 'select 1' >/dev/null 2>&1 && exit 0
  sleep 1
done
echo "MariaDB did not start; see $D.log" >&2; exit 1
