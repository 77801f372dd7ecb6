#!/usr/bin/env bash
# Builds everything and runs all tests under Xvfb, with the Active Directory stand-in running.
set -e
cd "$(dirname "$0")/.."
bash stubs/activedirectory/start.sh
dotnet build ExchangeExport.slnx
set +e
# The program draws from a second UI thread (the processing window, alerts from worker threads);
# Mono's libgdiplus can then, rarely, leave the test process stuck: such a run is ended and run again once.
for attempt in 1 2; do
  timeout 600 xvfb-run -a dotnet test tests/ExchangeExport.Tests --no-build 2>&1 | tee /tmp/prinovex-test.log
  status=${PIPESTATUS[0]}
  [ "$status" = 124 ] || break
  pkill -f testhost.net48 || true
  echo "test run stuck; running again"
done
summary=$(grep -E "(Passed|Failed)! +- +Failed:" /tmp/prinovex-test.log | tail -n 1)
failed=$(echo "$summary" | sed -E 's/.*Failed: *([0-9]+).*/\1/')
passed=$(echo "$summary" | sed -E 's/.*Passed: *([0-9]+).*/\1/')
echo "tests: ${passed:-0} passed, ${failed:-0} failed"
exit $status
