#!/usr/bin/env bash
# Builds everything and runs all tests under Xvfb, with the Active Directory stand-in running.
set -e
cd "$(dirname "$0")/.."
bash stubs/activedirectory/start.sh
dotnet build ExchangeExport.slnx
set +e
total=$(dotnet test tests/ExchangeExport.Tests --no-build --list-tests | grep -c '^    ')
# The program shows windows from worker threads (processing window, alerts); under Mono the test
# process can then stay stuck while its test domain unloads, after every test has reported. Such a
# run is ended after a time limit and judged by the results it reported for every test.
timeout 900 xvfb-run -a dotnet test tests/ExchangeExport.Tests --no-build --logger "console;verbosity=normal" 2>&1 | tee /tmp/prinovex-test.log
status=${PIPESTATUS[0]}
passed=$(grep -c '^  Passed ' /tmp/prinovex-test.log)
failed=$(grep -c '^  Failed ' /tmp/prinovex-test.log)
if [ "$status" = 124 ]; then
  pkill -f testhost.net48 || true
  echo "test process stuck after $((passed + failed)) of $total tests; ended"
  [ $((passed + failed)) = "$total" ] && [ "$failed" = 0 ] && status=0
fi
[ $((passed + failed)) = "$total" ] || { [ "$status" = 0 ] && status=1; }
echo "tests: $passed passed, $failed failed"
exit $status
