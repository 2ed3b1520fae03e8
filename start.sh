#!/usr/bin/env bash
# Builds, starts MariaDB and the SQL Server stand-in (loading the database when it is absent) and runs the program.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Insight.sln -nologo -v q
bash services.sh start
cd 004_InsightPresentationLayer/bin/Debug/net48
run=()
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a -s "-screen 0 1280x1024x24")
MONO_IOMAP=all "${run[@]}" mono Insight.PresentationLayer.exe
