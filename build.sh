#!/usr/bin/env bash
# Builds every part and runs the tests under Mono; prints "N passed, N failed".
set -eo pipefail
cd "$(dirname "$0")"
# The WinForms tests need a display: without one, run again under Xvfb.
if [ -z "$DISPLAY" ] && command -v xvfb-run >/dev/null; then exec xvfb-run -a "$PWD/$(basename "$0")" "$@"; fi
export MONO_IOMAP=all
# Mono has no user32: stubs/user32 stands in for it (X11), copied beside ClientMap.dll by the build.
gcc -shared -fPIC -o stubs/user32/libuser32.so stubs/user32/user32.c -lX11
dotnet build DriverDispatch.slnx -c Release -nologo -v q -clp:ErrorsOnly
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
set +e
out=$(cd tests/bin/Release/net48 && mono "$runner" Tests.dll -noshadow 2>&1)
rc=$?
set -e
echo "$out"
line=$(echo "$out" | grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$line" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
