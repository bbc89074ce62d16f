#!/usr/bin/env bash
# Starts WebDisk on 127.0.0.1: the SQL Server stand-in, fastcgi-mono-server4 and nginx.
# Builds first if needed; Ctrl-C (or the end of this script's process) stops all three.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${WEBDISK_PORT:-8080} SQLPORT=${WEBDISK_SQLPORT:-14330} FCGI=${WEBDISK_FCGI:-9000}
SQLDLL=stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll
[ -f web/bin/WebDisk.dll ] && [ -f $SQLDLL ] && [ -d web/node_modules/jquery-easyui ] || ./build.sh
mkdir -p run data web/disk/Admin/web/databaseBak
pids=()
stop() { kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; }
trap stop EXIT
trap 'exit 0' INT TERM
waitport() { for _ in $(seq 1 150); do (echo >/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.2; done; echo "port $1 did not open" >&2; exit 1; }
dotnet $SQLDLL $SQLPORT "$ROOT/data" "$ROOT/db" >run/sqlserver.log 2>&1 & pids+=($!)
waitport $SQLPORT
MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$ROOT/web" --socket=tcp:127.0.0.1:$FCGI >run/fastcgi.log 2>&1 & pids+=($!)
sed -e "s|@ROOT@|$ROOT|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI@|$FCGI|g" conf/nginx.conf >run/nginx.conf
nginx -p "$ROOT/run" -c "$ROOT/run/nginx.conf" >run/nginx.log 2>&1 & pids+=($!)
waitport $FCGI; waitport $PORT
echo "WebDisk is at http://127.0.0.1:$PORT/disk/Admin/AdminLogin.aspx (Manager: /disk/login/disk_SysLogin.aspx)"
wait
