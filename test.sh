#!/usr/bin/env bash
# Builds every project of the solution and runs each test assembly under Mono with the xunit console runner.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Program.slnx -c Release -nologo -v:q

# Azure blob storage for the replication transport's plug-in: azurite on 127.0.0.1:10000 (3.35.0 runs on Node 20;
# .ci/run installs it under /opt/azurite), started here unless one is already listening.
if ! (exec 3<>/dev/tcp/127.0.0.1/10000) 2>/dev/null; then
	azurite_data=$(mktemp -d /tmp/azurite.XXXXXX)
	/opt/azurite/node_modules/.bin/azurite-blob --blobHost 127.0.0.1 --blobPort 10000 --location "$azurite_data" \
		--silent --skipApiVersionCheck --disableTelemetry > "$azurite_data.log" 2>&1 &
	azurite_pid=$!
	trap 'kill $azurite_pid 2>/dev/null || true; wait $azurite_pid 2>/dev/null || true; rm -rf "$azurite_data" "$azurite_data.log" || true' EXIT
	for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/10000) 2>/dev/null && break; sleep 0.2; done
fi

runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
mono "$runner" tests/*/bin/Release/net48/*.Tests.dll -noappdomain -parallel none
