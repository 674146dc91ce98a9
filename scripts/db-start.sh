#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1:3306 without systemd (when it is not already up), creates the
# database (`pos`, or the name given) and its user, and loads src/DB/schema.sql, which creates only what is missing.
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
D=${POS_DB_DIR:-$HOME/.posfastfood/mariadb}
sock=$D/s.sock
db=${1:-pos}
if ! mariadb-admin --socket="$sock" ping >/dev/null 2>&1; then
  if [ ! -d "$D/mysql" ]; then
    mkdir -p "$D"
    mariadb-install-db --user=root --datadir="$D" --auth-root-authentication-method=normal \
      --skip-test-db --lower-case-table-names=1 >/dev/null
  fi
  mariadbd --no-defaults --user=root --datadir="$D" --socket="$sock" --pid-file="$D/m.pid" \
    --port=3306 --bind-address=127.0.0.1 --character-set-server=utf8mb4 \
    --collation-server=utf8mb4_general_ci --lower-case-table-names=1 >"$D/err.log" 2>&1 &
  for _ in $(seq 1 60); do
    mariadb-admin --socket="$sock" ping >/dev/null 2>&1 && break
    sleep 1
  done
fi
mariadb --socket="$sock" -uroot <<SQL
CREATE DATABASE IF NOT EXISTS \`$db\` CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'pos'@'127.0.0.1' IDENTIFIED BY 'pos';
CREATE USER IF NOT EXISTS 'pos'@'localhost' IDENTIFIED BY 'pos';
GRANT ALL ON \`$db\`.* TO 'pos'@'127.0.0.1';
GRANT ALL ON \`$db\`.* TO 'pos'@'localhost';
SQL
mariadb --socket="$sock" -uroot "$db" <"$here/src/DB/schema.sql"
