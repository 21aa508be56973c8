#!/usr/bin/env bash
# Starts MariaDB and a fresh site (scripts/start.sh), runs the install wizard's tests first and then the
# rest with xunit.runner.console under Mono, and stops what it started. Non-zero when a test fails.
set -uo pipefail
cd "$(dirname "$0")/.."
RUN=${RUN:-$(pwd)/.run}
export RUN
bash scripts/start.sh || exit 1
trap 'kill $(cat "$RUN/pids") 2>/dev/null' EXIT
export SITE_URL="http://${HOST:-127.0.0.1}:8080/" SITE_DIR="$RUN/site"
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
status=0
mono "$runner" tests/bin/Tests.dll -noshadow -class Tests.Install || status=1
# rule tests reach the database through the connection string the wizard wrote
cp "$SITE_DIR/web.config" tests/bin/Tests.dll.config
mono "$runner" tests/bin/Tests.dll -noshadow -noclass Tests.Install || status=1
exit $status
