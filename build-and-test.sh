#!/usr/bin/env bash
# Builds the whole solution and runs every test project under Mono inside Xvfb.
# Prints the runner's output and ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")"
# the tests expect a culture with a '.' decimal separator, as the programs set for themselves
export LANG=C.UTF-8 LC_ALL=C.UTF-8
dotnet build Geodesy.sln -nologo -v q || exit 2
pkgs=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
runner="$pkgs/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
asms=$(ls tests/*/bin/Debug/net48/*.Tests.dll 2>/dev/null)
[ -n "$asms" ] || { echo "no test assemblies"; exit 2; }
log=$(mktemp)
# a fresh HOME: Mono's per-user file-dialog settings (~/.mono/mwf_config) may name a folder that no longer exists
home=$(mktemp -d)
HOME="$home" xvfb-run -a mono "$runner" $asms -noshadow 2>&1 | tee "$log"
total=$(grep -E '^ +\S+ +Total: +[0-9]' "$log" | sed -E 's/.*Total: +([0-9]+), Errors: +([0-9]+), Failed: +([0-9]+), Skipped: +([0-9]+).*/\1 \2 \3 \4/' \
  | awk '{t+=$1; e+=$2; f+=$3; s+=$4} END {printf "%d %d %d %d", t, e, f, s}')
read -r t e f s <<<"$total"
passed=$((t - f - s))
failed=$((f + e))
echo "$passed passed, $failed failed, $s skipped"
[ "$t" -gt 0 ] && [ "$failed" -eq 0 ]
