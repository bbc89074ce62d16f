#!/usr/bin/env bash
# Installs what is missing, builds, starts the site (start.sh) and runs the tests under Mono.
set -uo pipefail
cd "$(dirname "$0")"
./build.sh || exit 1
./start.sh & site=$!
trap 'kill $site 2>/dev/null; wait $site 2>/dev/null' EXIT
for _ in $(seq 1 600); do (echo >/dev/tcp/127.0.0.1/${WEBDISK_PORT:-8080}) 2>/dev/null && break; sleep 0.5; done
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/WebDisk.Tests.dll -noshadow -parallel none | tee run/tests.log
rc=${PIPESTATUS[0]}
# The plain closing line: "N passed, N failed".
sed -n 's/.*Total: \([0-9]*\), Errors: [0-9]*, Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3/p' run/tests.log | tail -1 |
  awk '{print $1-$2-$3 " passed, " $2 " failed, " $3 " skipped"}'
exit $rc
