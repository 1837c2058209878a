#!/usr/bin/env bash
# Startet GPS-Position mit den Stand-ins aus stubs/: baut, startet den Kartenserver auf 127.0.0.1
# und das Programm; der Kartenserver endet mit dem Programm.
set -e
cd "$(dirname "$0")/.."
dotnet build src/GPSPosition.csproj -nologo -v q
bin=src/bin/Debug/net48
export GPS_FIXES="${GPS_FIXES:-$PWD/stubs/fixes.txt}" OUTLOOK_STORE="${OUTLOOK_STORE:-$PWD/stubs/outlook}"
export MONO_IOMAP=all LANG=de_DE.UTF-8
port=${KARTEN_PORT:-8089}
mono $bin/Stubs.exe $port &
server=$!
trap 'kill $server' EXIT
http_proxy=http://127.0.0.1:$port mono $bin/GPSPosition.exe
