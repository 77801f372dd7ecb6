#!/usr/bin/env bash
# Builds everything and runs all tests under Xvfb, with the Active Directory stand-in running.
set -e
cd "$(dirname "$0")/.."
bash stubs/activedirectory/start.sh
dotnet build ExchangeExport.slnx
set +e
# The program pumps messages from worker threads (Application.DoEvents); with X input methods on,
# Mono's X11 driver can then crash in XFilterEvent.
export MONO_WINFORMS_XIM_STYLE=disabled
log=/tmp/prinovex-test.log
total=$(dotnet test tests/ExchangeExport.Tests --no-build --list-tests | grep -c '^    ')
reported() { echo $(($(grep -c '^  Passed ' $log) + $(grep -c '^  Failed ' $log))); }
# Each result is reported at once. The program shows windows from worker threads (processing
# window, alerts); under Mono the test process can then stay stuck while its test domain unloads,
# after every test has reported. Such a run is ended a minute later and judged by its results.
timeout 900 xvfb-run -a dotnet test tests/ExchangeExport.Tests --no-build --logger "console;verbosity=normal" \
  -- RunConfiguration.BatchSize=1 > $log 2>&1 &
run=$!
# timeout runs the test command in a process group of its own (its pid): a stuck run ends only its own test host.
tail -f --pid=$run $log &
waited=0 stuck=""
while kill -0 $run 2>/dev/null; do
  sleep 5
  [ "$(reported)" = "$total" ] && waited=$((waited + 5))
  if [ $waited -ge 60 ] && [ -z "$stuck" ]; then
    stuck=1
    echo "test process stuck after all $total tests reported; ended"
    pkill -g $run -f testhost.net48
  fi
done
wait $run
status=$?
passed=$(grep -c '^  Passed ' $log)
failed=$(grep -c '^  Failed ' $log)
count=$((passed + failed))
if [ "$status" = 124 ]; then
  pkill -g $run -f testhost.net48
  echo "test process stuck after $count of $total tests; ended"
fi
if [ "$status" = 124 ] || [ -n "$stuck" ]; then
  [ "$count" = "$total" ] && [ "$failed" = 0 ] && status=0
fi
[ "$count" = "$total" ] || { [ "$status" = 0 ] && status=1; }
echo "tests: $passed passed, $failed failed"
exit $status
