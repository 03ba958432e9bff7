#!/usr/bin/env bash
# Builds every project and runs the tests under Mono, with Xvfb and the SQL Server stand-in.
source "$(dirname "$0")/env.sh"
need_packages
cd "$ROOT"
dotnet build -nologo Zaplati.sln
start_xvfb
start_sqlserver
set +e
timeout 45m dotnet test --no-build -nologo --blame-hang-timeout 5m --blame-hang-dump-type none Zaplati.sln 2>&1 | tee "$ROOT/.test.log"
rc=${PIPESTATUS[0]}
set -e
passed=$(grep -oE "Passed: +[0-9]+" "$ROOT/.test.log" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE "Failed: +[0-9]+" "$ROOT/.test.log" | awk '{s+=$2} END {print s+0}')
echo "tests: $passed passed, $failed failed"
exit $rc
