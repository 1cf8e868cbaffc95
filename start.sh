#!/usr/bin/env bash
# Starts the program as a user would: builds it if needed, starts the web and printer stand-ins
# (stubs/), then runs it from the folder that holds WebQuery.exe (toolbar images and
# WebQuery.lic are relative to the working folder). The web stand-in stops with the program.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)

dotnet build "$root/src/WebQuery.csproj" -nologo -v q

log=$(mktemp)
python3 "$root/stubs/web/server.py" > "$log" &
web=$!
trap 'kill $web 2>/dev/null || true; rm -f "$log"' EXIT
for i in $(seq 1 50); do
	grep -q "^listening on " "$log" && break
	sleep 0.1
done
proxy=$(sed -n 's/^listening on //p' "$log")

"$root/stubs/printer.sh" || echo "start.sh: no printer stand-in (install cups and printer-driver-cups-pdf); File > Print will fail"

cd "$root/src/bin/Debug/net48"
http_proxy=$proxy MONO_IOMAP=all mono WebQuery.exe
