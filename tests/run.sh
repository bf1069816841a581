#!/usr/bin/env bash
# Builds the program and its tests and runs them under Mono, in a virtual X display (the tests
# create WinForms controls), with a registry of their own, beside a fresh stand-in of the web hosts (stubs/webhosts) reached
# through http_proxy. Prints "N passed, N failed" last.
set -u
cd "$(dirname "$0")/.."
dotnet build -nologo -v q tests/brabefen.Tests.csproj -o build/tests || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
export WEBHOSTS_DATA=$PWD/build/tests/webhosts/data WEBHOSTS_UPDATES=$PWD/build/tests/webhosts/updates
# the tests' own registry, so the settings of the program installed on this machine stay as they are
export MONO_REGISTRY_PATH=$PWD/build/tests/registry
rm -rf build/tests/webhosts build/tests/registry
port=${WEBHOSTS_PORT:-8090}
python3 stubs/webhosts/webhosts.py --port "$port" --data "$WEBHOSTS_DATA" --updates "$WEBHOSTS_UPDATES" &
server=$!
trap 'kill $server' EXIT
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break; sleep 0.2; done
http_proxy=http://127.0.0.1:$port timeout 1200 xvfb-run -a env MONO_IOMAP=all mono "$runner" build/tests/brabefen.Tests.dll -noshadow -parallel none | tee build/tests/out.txt
rc=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' build/tests/out.txt | tail -1 |
	{ read -r total errors failed skipped && echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"; }
exit "$rc"
