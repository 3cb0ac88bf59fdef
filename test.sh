#!/bin/bash
# Builds the solution and runs the xunit tests under Mono inside Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build ExportBridge.slnx -nologo -v q
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
SCRATCH="$(mktemp -d)"
export MONO_IOMAP=all TEMP="$SCRATCH" Temp="$SCRATCH" HOME="$SCRATCH"
xvfb-run -a mono "$RUNNER" tests/bin/Debug/net48/Tests.dll -noshadow -noappdomain "$@"
