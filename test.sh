#!/usr/bin/env bash
# Builds every project of the solution and runs each test assembly under Mono with the xunit console runner.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Program.slnx -c Release -nologo -v:q
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
mono "$runner" tests/*/bin/Release/net48/*.Tests.dll -noappdomain -parallel none
