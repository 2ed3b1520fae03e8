#!/usr/bin/env bash
# Builds the solution, starts the database services and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Insight.sln -nologo -v q
bash services.sh start
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
xvfb=""
[ -n "${DISPLAY:-}" ] || xvfb="xvfb-run -a"
log=$(mktemp)
MONO_IOMAP=all setsid $xvfb mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	tests/Insight.Tests/bin/Debug/net48/Insight.Tests.dll -noshadow -parallel none "$@" >"$log" 2>&1 &
pid=$!
tail -n +1 -f --pid=$pid "$log" &
# Mono may hang in its timer thread after the run has finished: the summary ends the wait.
while kill -0 $pid 2>/dev/null && ! grep -q "Total:" "$log"; do sleep 1; done
for _ in $(seq 1 30); do kill -0 $pid 2>/dev/null || break; sleep 1; done
kill -- -$pid 2>/dev/null || true
wait 2>/dev/null || true
summary=$(grep -E "^ +Insight.Tests +Total:" "$log" | tail -n 1)
[ -n "$summary" ] || { echo "no test summary"; exit 1; }
num() { echo "$summary" | sed -E "s/.*$1: ([0-9]+).*/\1/"; }
failed=$(( $(num Errors) + $(num Failed) ))
echo "$(( $(num Total) - failed - $(num Skipped) )) passed, $failed failed"
[ "$failed" -eq 0 ]
