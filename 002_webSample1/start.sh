#!/usr/bin/env bash
# Builds webSample1 on a fresh sample database and serves it at http://127.0.0.1:8080/Default.aspx
# (fastcgi-mono-server4 behind nginx) until it is stopped; stopping it stops both servers.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
site="$here/src/webSample1"
bash "$here/db/setup.sh"
dotnet build "$site/webSample1.csproj"
run="$(mktemp -d)"
chmod 755 "$run"  # nginx's worker (nobody) writes large request and response bodies under it
sed "s#@SITE@#$site#" "$here/nginx.conf" > "$run/nginx.conf"
fastcgi-mono-server4 --socket=tcp:127.0.0.1:9000 --root="$site" --applications=/:. &
servers=$!
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
servers="$servers $!"
trap 'kill $servers 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "webSample1 is served at http://127.0.0.1:8080/Default.aspx (Ctrl-C stops it)"
wait -n
