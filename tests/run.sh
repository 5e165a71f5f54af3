#!/usr/bin/env bash
# Baut die Solution und führt alle Tests unter Mono aus (xunit.runner.console).
# Aufruf: bash tests/run.sh   (braucht mono und einen X-Server in DISPLAY)
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build ELODatevCommunicator.slnx -c Release -nologo -v q || exit 2
RUNNER="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
RESULT=tests/bin/Release/net48/TestResults.xml
rm -f "$RESULT"
mono "$RUNNER" tests/bin/Release/net48/Tests.dll -noshadow -parallel none -xml "$RESULT" "$@"
RC=$?
if [ -f "$RESULT" ]; then
  python3 - "$RESULT" <<'PY'
import sys, xml.etree.ElementTree as ET
p = f = s = 0
for a in ET.parse(sys.argv[1]).getroot().iter("assembly"):
    p += int(a.get("passed", 0)); f += int(a.get("failed", 0)) + int(a.get("errors", 0)); s += int(a.get("skipped", 0))
print(f"{p} passed, {f} failed" + (f", {s} skipped" if s else ""))
PY
else
  echo "0 passed, 1 failed"
  [ $RC -eq 0 ] && RC=1
fi
exit $RC
