#!/usr/bin/env bash
# Builds the editor, DownLoadFile and the tests, then runs every test under Mono (and Xvfb
# where there is no display). Ends with the line "N passed, N failed"; exits non-zero on a failure.
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build tests/PridaLix.Tests.csproj -c Release -nologo -v:q
dotnet build DownLoadFile/example/DownLoadFileExample.csproj -c Release -nologo -v:q
dotnet build stubs/host/BtsClientHost.csproj -c Release -nologo -v:q
# The runner sits beside the tests, so that Application.StartupPath is the folder that holds
# the editor's data files.
bin=tests/bin/Release/net48
cp "$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')"/xunit.runner.console/2.9.3/tools/net48/* "$bin"/
out=$(mktemp)
status=0
if [ -z "${DISPLAY:-}" ]; then x="xvfb-run -a"; else x=""; fi
# DownLoadFile's tests need its SQL Server stand-in and FTP server: with-servers.sh runs them around the tests.
bash DownLoadFile/with-servers.sh $x mono "$bin"/xunit.console.exe "$bin"/PridaLix.Tests.dll -parallel none 2>&1 | tee "$out" || status=$?
line=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$out" | tail -1)
if [ -z "$line" ]; then echo "0 passed, 1 failed"; exit 1; fi
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ "$((failed + errors))" -eq 0 ]
