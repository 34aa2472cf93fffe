#!/bin/sh
# Builds the program, serves the stand-in listing site (stubs/site) on 127.0.0.1:8765 and starts
# the program pointed at it. Under Xvfb: xvfb-run -a ./start.sh
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
python3 -m http.server 8765 --bind 127.0.0.1 -d stubs/site >/dev/null 2>&1 &
SITE=$!
trap 'kill $SITE' EXIT
ALROREN_URL=http://127.0.0.1:8765/ mono src/bin/Debug/net48/Obsalin.exe
