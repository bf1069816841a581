#!/usr/bin/env bash
# Builds the program and its tests and runs them under Mono, in a virtual X display (the tests
# create WinForms controls). Prints "N passed, N failed" last.
set -u
cd "$(dirname "$0")/.."
dotnet build -nologo -v q tests/brabefen.Tests.csproj -o build/tests || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
timeout 1200 xvfb-run -a env MONO_IOMAP=all mono "$runner" build/tests/brabefen.Tests.dll -noshadow -parallel none | tee build/tests/out.txt
rc=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' build/tests/out.txt | tail -1 |
	{ read -r total errors failed skipped && echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"; }
exit "$rc"
