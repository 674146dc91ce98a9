#!/usr/bin/env bash
# Builds the program and its tests, loads the test database (pos_test), starts the PDF printer
# and runs the tests under Mono and Xvfb; prints "N passed, N failed" and fails when a test fails.
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
bash "$here/scripts/db-start.sh" pos_test
bash "$here/scripts/printer-start.sh"
dotnet build "$here/tests/PosFastFood.Tests.csproj" -c Release -nologo -v q
out=$here/tests/bin/Release/net48
runner=$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
status=0
(cd "$out" && MONO_IOMAP=all timeout 1500 xvfb-run -a mono "$runner" PosFastFood.Tests.dll -parallel none -xml "$out/results.xml") || status=$?
passed=$(grep -o '<assembly [^>]*' "$out/results.xml" | grep -o ' passed="[0-9]*"' | grep -o '[0-9]*')
failed=$(grep -o '<assembly [^>]*' "$out/results.xml" | grep -o ' failed="[0-9]*"' | grep -o '[0-9]*')
echo "${passed:-0} passed, ${failed:-0} failed"
exit $status
