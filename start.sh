#!/bin/bash
# Builds the site, creates and loads the database, and serves Today's Portfolio at
# http://127.0.0.1:8080/TodaysPortfolio.aspx (fastcgi-mono-server4 behind nginx).
set -e
cd "$(dirname "$0")"
dotnet build LORVETRO.csproj -nologo -v q
service postgresql start
if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'lorvetro'\"" | grep -q 1; then
    su postgres -c "psql -qc \"CREATE ROLE lorvetro LOGIN PASSWORD 'lorvetro'\" && createdb -O lorvetro lorvetro"
fi
PGPASSWORD=lorvetro PGOPTIONS=--client-min-messages=warning psql -h 127.0.0.1 -U lorvetro -q -f db/schema.sql lorvetro
nginx -p "$PWD/" -c host/nginx.conf -s stop 2>/dev/null || true
[ -f /tmp/lorvetro-mono.pid ] && kill "$(cat /tmp/lorvetro-mono.pid)" 2>/dev/null || true
nohup fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 > /tmp/lorvetro-mono.log 2>&1 &
echo $! > /tmp/lorvetro-mono.pid
nginx -p "$PWD/" -c host/nginx.conf
url=http://127.0.0.1:8080/TodaysPortfolio.aspx
for i in $(seq 120); do curl -sf -o /dev/null "$url" && break; sleep 1; done
echo "Today's Portfolio: $url"
