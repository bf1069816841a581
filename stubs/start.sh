#!/usr/bin/env bash
# Starts the program as a user would: builds it, runs the installer stand-in (first start only
# sets anything up), starts the stand-in of the maker's web servers (stubs/webhosts) and points
# the program at it through http_proxy, then runs the program under Mono and stops the server
# after. KIT_HOME picks the home folder; update files go in build/webhosts/updates.
set -e
cd "$(dirname "$0")/.."
dotnet build -nologo -v q brabefen.csproj -o build/app
dotnet build -nologo -v q stubs/Installer/Installer.csproj -o build/installer
mono build/installer/Installer.exe "${KIT_HOME:-$HOME/kitbuild}" src stubs/pdfview.sh
port=${WEBHOSTS_PORT:-8089}
python3 stubs/webhosts/webhosts.py --port "$port" --data build/webhosts/data --updates build/webhosts/updates &
server=$!
trap 'kill $server' EXIT
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break; sleep 0.2; done
http_proxy=http://127.0.0.1:$port MONO_IOMAP=all mono build/app/brabefen.exe
