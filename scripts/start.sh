#!/usr/bin/env bash
# Starts the program: MariaDB (database `pos`, schema loaded when missing), the CUPS PDF printer
# when CUPS is installed, then PosFastFood under Mono (under xvfb-run where there is no display).
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)
bash "$here/scripts/db-start.sh" pos
bash "$here/scripts/printer-start.sh"
dotnet build "$here/src/PosFastFood.csproj" -c Release -nologo -v q
cd "$here/src/bin/Release/net48"
if [ -n "${DISPLAY:-}" ]; then
  exec env MONO_IOMAP=all mono PosFastFood.exe
else
  exec env MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x800x24" mono PosFastFood.exe
fi
