#!/usr/bin/env bash
# Builds the whole solution; "bash build.sh test" also runs every test project under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build MUCcontrol.sln -c Release -nologo -v q
[ "${1:-}" = test ] || exit 0
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
export MONO_IOMAP=all
status=0
timeout 1500 xvfb-run -a mono "$runner" tests/*/bin/Release/*.Tests.dll -noshadow -xml test-results.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("test-results.xml").getroot().findall("assembly")
p = sum(int(x.get("passed")) for x in a); f = sum(int(x.get("failed")) + int(x.get("errors", 0)) for x in a)
s = sum(int(x.get("skipped")) for x in a)
print(f"{p} passed, {f} failed, {s} skipped")
PY
exit $status
