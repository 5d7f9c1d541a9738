#!/usr/bin/env bash
# Builds both parts and the tests, then runs the tests under Mono against PostgreSQL on this machine.
set -e -o pipefail
HERE=$(cd "$(dirname "$0")" && pwd)
"$HERE/host/db.sh" evdenia_test
dotnet build "$HERE/tests/SYTAREX.Evdenia.Tests/SYTAREX.Evdenia.Tests.csproj" -nologo -v q -clp:ErrorsOnly
RUNNER=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
export MONO_IOMAP=all
set +e
mono "$RUNNER" "$HERE/tests/SYTAREX.Evdenia.Tests/bin/Debug/net48/SYTAREX.Evdenia.Tests.dll" -parallel none "$@" | tee /tmp/evdenia-tests.log
status=$?
set -e
line=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' /tmp/evdenia-tests.log | tail -n 1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<< "$line"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<< "$line")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<< "$line"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<< "$line")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
exit $status
