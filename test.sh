#!/usr/bin/env bash
# Builds the solution, starts the database services and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Insight.sln -nologo -v q
bash services.sh start
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
xvfb=""
[ -n "${DISPLAY:-}" ] || xvfb="xvfb-run -a"
MONO_IOMAP=all $xvfb mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
	tests/Insight.Tests/bin/Debug/net48/Insight.Tests.dll -noshadow "$@"
