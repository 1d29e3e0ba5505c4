#!/usr/bin/env bash
# Builds every project of the solution, then runs each test assembly under tests/ with the
# xunit console runner under mono + Xvfb. Ends with "N passed, N failed"; non-zero on a failure.
set -u
shopt -s nullglob
cd "$(dirname "$0")"
dotnet build Galrarix.slnx -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
passed=0; failed=0
mkdir -p tests/results
for dll in tests/*/bin/Debug/*.Tests.dll; do
  name=$(basename "$dll" .dll); xml="tests/results/$name.xml"; rm -f "$xml"
  MONO_IOMAP=all timeout 1500 xvfb-run -a mono "$runner" "$dll" -noshadow -parallel none -xml "$xml"
  if [ -s "$xml" ]; then
    read p f < <(python3 -c "import sys,xml.etree.ElementTree as E; a=E.parse(sys.argv[1]).getroot().find('assembly'); print(int(a.get('passed')), int(a.get('failed'))+int(a.get('errors', 0) or 0))" "$xml")
  else
    echo "$name: the runner ended without results"; p=0; f=1
  fi
  passed=$((passed + p)); failed=$((failed + f))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
