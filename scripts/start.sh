#!/usr/bin/env bash
# Builds the solution, lays a fresh copy of web/ (with its bin/) into .run/site, and starts MariaDB on a
# data folder under .run/ with an empty database, then mono-fastcgi-server4 and nginx.
# HOST (another loopback address, such as 127.0.0.2) and RUN may be set to run a second copy beside the first.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$(pwd)
RUN=${RUN:-$ROOT/.run}
HOST=${HOST:-127.0.0.1}
DB_NAME=portal
DB_PASSWORD=portal
SUDO=""
[ "$(id -u)" -eq 0 ] || SUDO=sudo

need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
command -v nginx >/dev/null || need="$need nginx-light"
command -v mariadbd >/dev/null || need="$need mariadb-server"
if [ -n "$need" ]; then
  $SUDO apt-get update
  $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi

# stop what an earlier start left running
if [ -f "$RUN/pids" ]; then kill $(cat "$RUN/pids") 2>/dev/null || true; sleep 2; fi
mkdir -p "$RUN"
: > "$RUN/pids"

dotnet build Portal.sln -nologo -v q

# a fresh site: the install wizard rewrites web.config and deletes install/ in this copy
rm -rf "$RUN/site"
mkdir -p "$RUN/site"
tar -C web --exclude=./obj --exclude=./Web.csproj -cf - . | tar -C "$RUN/site" -xf -
# folders install step1 checks that hold nothing yet, and ad/ for the scripts of flash ads
mkdir -p "$RUN/site/aspx" "$RUN/site/DataBase" "$RUN/site/icon" "$RUN/site/Upload" "$RUN/site/templates" "$RUN/site/fenvatia" "$RUN/site/ad"

# MariaDB on a fresh data folder, with an empty database for the program. Once, under load, MariaDB 10.11
# crashed dropping an on-disk temporary table of a view query: temporary tables stay in memory where
# they can, in this copy's own folder otherwise, and subqueries are not cached in temporary tables.
rm -rf "$RUN/mysql"
mkdir -p "$RUN/mysqltmp"
mariadb-install-db --datadir="$RUN/mysql" --user=root --lower-case-table-names=1 \
  --auth-root-authentication-method=normal > "$RUN/mysql-install.log" 2>&1
setsid mariadbd --datadir="$RUN/mysql" --socket="$RUN/mysql.sock" --port=3306 --bind-address="$HOST" \
  --user=root --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
  --pid-file="$RUN/mysql.pid" --tmpdir="$RUN/mysqltmp" --optimizer-switch=subquery_cache=off \
  --max-heap-table-size=256M --tmp-memory-table-size=256M > "$RUN/mysql.log" 2>&1 &
echo $! >> "$RUN/pids"
for i in $(seq 60); do [ -S "$RUN/mysql.sock" ] && break; sleep 1; done
mariadb -S "$RUN/mysql.sock" -uroot -e "ALTER USER root@localhost IDENTIFIED BY '$DB_PASSWORD';
  CREATE USER IF NOT EXISTS root@'$HOST'; ALTER USER root@'$HOST' IDENTIFIED BY '$DB_PASSWORD'; GRANT ALL ON *.* TO root@'$HOST'; CREATE DATABASE $DB_NAME CHARACTER SET utf8mb4;"

# the FastCGI server and nginx in front of it. No file watchers: install step 1 rewrites web.config to
# test that it is writable, and a restart then would cut off the page it is serving.
MONO_IOMAP=all MONO_MANAGED_WATCHER=disabled setsid fastcgi-mono-server4 /applications=/:"$RUN/site/" /socket=tcp:"$HOST":9000 \
  > "$RUN/fastcgi.log" 2>&1 &
echo $! >> "$RUN/pids"
mkdir -p "$RUN/nginx"
cat > "$RUN/nginx.conf" <<EOF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $RUN/nginx/b; fastcgi_temp_path $RUN/nginx/f; proxy_temp_path $RUN/nginx/p;
  uwsgi_temp_path $RUN/nginx/u; scgi_temp_path $RUN/nginx/s;
  include /etc/nginx/mime.types;
  # Mono sends text/html without its charset: pages and scripts are utf-8 (web.config globalization)
  charset utf-8;
  server {
    listen $HOST:8080;
    root $RUN/site;
    index index.aspx default.aspx;
    location / {
      fastcgi_pass $HOST:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
EOF
setsid nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
echo $! >> "$RUN/pids"

for i in $(seq 120); do
  curl -sf -o /dev/null "http://$HOST:8080/install/index.aspx" && break
  sleep 1
done
echo "The site is at http://$HOST:8080/ (a new site starts with http://$HOST:8080/install/index.aspx)"
echo "To stop it: kill \$(cat $RUN/pids)"
