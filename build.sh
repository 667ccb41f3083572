#!/usr/bin/env bash
# Builds the whole solution; "bash build.sh test" also runs every test project under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build MUCcontrol.sln -c Release -nologo -v q
[ "${1:-}" = test ] || exit 0
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
export MONO_IOMAP=all
rm -f test-results-*.xml
# one X server for the run; one runner process per test assembly: their message nodes and
# sockets don't share a process. The program's worker threads end only with its process (closing
# the main window ends it), so the runner is ended once it has written its results.
export runner
xvfb-run -a bash -c 'for dll in tests/*/bin/Release/*.Tests.dll; do
  xml="test-results-$(basename "$dll" .dll).xml"
  mono "$runner" "$dll" -noshadow -appdomains denied -xml "$xml" & pid=$!
  for i in $(seq 900); do ps -o stat= -p $pid | grep -qv Z && [ ! -s "$xml" ] && sleep 1 || break; done
  sleep 2; kill $pid 2>/dev/null; wait $pid
done; true'
python3 - <<'PY'
import xml.etree.ElementTree as ET
import glob, sys
dlls = glob.glob("tests/*/bin/Release/*.Tests.dll")
a = [x for f in glob.glob("test-results-*.xml") for x in ET.parse(f).getroot().findall("assembly")]
p = sum(int(x.get("passed")) for x in a); f = sum(int(x.get("failed")) + int(x.get("errors", 0)) for x in a)
s = sum(int(x.get("skipped")) for x in a)
print(f"{p} passed, {f} failed, {s} skipped" + ("" if len(a) == len(dlls) else f"; {len(dlls) - len(a)} assemblies without results"))
sys.exit(1 if f or len(a) != len(dlls) else 0)
PY
