#!/bin/bash
# Starts the back end on this machine: MariaDB (with the project's settings), the database loaded
# from db/, the build, the stand-in for the SMS gateway and the map service (stubs/ExternalHosts),
# and the service under fastcgi-mono-server4 behind nginx on 127.0.0.1.
set -e
cd "$(dirname "$0")"
ROOT="$(pwd)"
export MONO_IOMAP=all

if ! cmp -s db/mariadb.cnf /etc/mysql/mariadb.conf.d/90-backend.cnf; then
  cp db/mariadb.cnf /etc/mysql/mariadb.conf.d/90-backend.cnf
  service mariadb stop >/dev/null 2>&1 || true
fi
if ! mariadb-admin -u root status >/dev/null 2>&1; then
  service mariadb start >/dev/null
fi
db/load.sh

dotnet build Backend.csproj -nologo -v q
dotnet build stubs/ExternalHosts/ExternalHosts.csproj -nologo -v q

[ -f /tmp/backend-externalhosts.pid ] && kill "$(cat /tmp/backend-externalhosts.pid)" 2>/dev/null || true
nohup mono stubs/ExternalHosts/bin/ExternalHosts.exe > /tmp/backend-externalhosts.log 2>&1 &
echo $! > /tmp/backend-externalhosts.pid

[ -f /tmp/backend-fastcgi.pid ] && kill "$(cat /tmp/backend-fastcgi.pid)" 2>/dev/null || true
[ -f /tmp/backend-nginx.pid ] && kill "$(cat /tmp/backend-nginx.pid)" 2>/dev/null || true
sleep 1
nohup fastcgi-mono-server4 /applications=/:"$ROOT/web/" /socket=tcp:127.0.0.1:9001 > /tmp/backend-fastcgi.log 2>&1 &
echo $! > /tmp/backend-fastcgi.pid
sed "s|WEBROOT|$ROOT/web|" host/nginx.conf > /tmp/backend-nginx.conf
nginx -c /tmp/backend-nginx.conf

URL="http://127.0.0.1:8090/JALLALIO.svc"
for i in $(seq 1 60); do
  if curl -sf -o /dev/null -X POST -H "Content-Type: application/json" -d "{\"EmployeeID\":\"0\"}" "$URL/GETPassword"; then break; fi
  sleep 1
done
echo "Service: $URL  (POST JSON to $URL/<Operation>)"
