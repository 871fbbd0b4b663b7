#!/usr/bin/env bash
# Creates database checkup (or $CHECKUP_DB) anew and loads db/ in order: oracle.sql, sequences, tables, views, procedures, data;
# lis/ holds the LIS database's objects in their own schema, created when missing.
# webhealth/ likewise holds the web health site's product tables (schema webhealth_dbm).
# dbo/ holds schema dbo's functions, handing on to this database's.
cd "$(dirname "$0")" || exit 1
M="mariadb -h127.0.0.1 -P3306 -uroot"
DB=${CHECKUP_DB:-checkup}
$M -e "drop database if exists $DB; create database $DB character set utf8mb4" || exit 1
for f in oracle.sql sequences/*.sql tables/*.sql; do
  [ -f "$f" ] && { $M $DB < "$f" || { echo "load: $f failed" >&2; exit 1; }; }
done
# Views may read other views: load them again until none is left failing.
left=$(ls views/*.sql 2>/dev/null)
while [ -n "$left" ]; do
  failed=""
  for f in $left; do $M $DB < "$f" 2>/dev/null || failed="$failed $f"; done
  if [ "$(echo $failed)" = "$(echo $left)" ]; then
    for f in $failed; do $M $DB < "$f"; done; exit 1
  fi
  left=$failed
done
for f in procedures/*.sql data/*.sql lis/*.sql webhealth/*.sql dbo/*.sql; do
  [ -f "$f" ] && { $M $DB < "$f" || { echo "load: $f failed" >&2; exit 1; }; }
done
exit 0
