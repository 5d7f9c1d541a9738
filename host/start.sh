#!/usr/bin/env bash
# Starts the app: PostgreSQL, the web app under fastcgi-mono-server4 and nginx in front of it on
# 127.0.0.1:$PORT (default 8080). Builds the web app first when it has not been built.
set -e
HERE=$(cd "$(dirname "$0")/.." && pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
WEB=$HERE/002_SYTAREXEvdeniaWeb
RUN=${RUN_DIR:-/tmp/evdenia}
"$HERE/host/db.sh" evdenia
[ -f "$WEB/bin/SYTAREX.Evdenia.Web.dll" ] || dotnet build "$WEB/SYTAREX.Evdenia.Web.csproj" -nologo -v q
mkdir -p "$RUN"
sed -e "s|@PORT@|$PORT|g; s|@FASTCGI_PORT@|$FASTCGI_PORT|g; s|@WEB@|$WEB|g; s|@RUN@|$RUN|g" "$HERE/host/nginx.conf" > "$RUN/nginx.conf"
[ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true
pkill -f "fastcgi-mono-server4.*tcp:127.0.0.1:$FASTCGI_PORT" 2>/dev/null || true
sleep 1
export MONO_IOMAP=all TMPDIR=$RUN/tmp
mkdir -p "$RUN/tmp"
nohup fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN/mono.log" 2>&1 &
nohup nginx -c "$RUN/nginx.conf" > "$RUN/nginx.out" 2>&1 &
for i in $(seq 90); do curl -sf -o /dev/null "http://127.0.0.1:$PORT/Account/Login" && break; sleep 1; done
echo "Evdenia: http://127.0.0.1:$PORT/ (logs in $RUN)"
