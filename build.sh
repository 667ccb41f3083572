#!/usr/bin/env bash
# Builds the whole solution; "bash build.sh test" also runs every test project under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build MUCcontrol.sln -c Release -nologo -v q
[ "${1:-}" = test ] || exit 0
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
export MONO_IOMAP=all
status=0
rm -f test-results-*.xml
# one X server for the run; one runner process per test assembly: their message nodes and
# sockets don't share a process
export runner
xvfb-run -a bash -c 'status=0
for dll in tests/*/bin/Release/*.Tests.dll; do
  name=$(basename "$dll" .dll)
  timeout 900 mono "$runner" "$dll" -noshadow -xml "test-results-$name.xml" || status=1
done
exit $status' || status=1
python3 - <<'PY'
import xml.etree.ElementTree as ET
import glob
a = [x for f in glob.glob("test-results-*.xml") for x in ET.parse(f).getroot().findall("assembly")]
p = sum(int(x.get("passed")) for x in a); f = sum(int(x.get("failed")) + int(x.get("errors", 0)) for x in a)
s = sum(int(x.get("skipped")) for x in a)
print(f"{p} passed, {f} failed, {s} skipped")
PY
exit $status
