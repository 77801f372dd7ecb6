#!/bin/bash
# Stand-in for Active Directory: starts the LDAP server of this folder (server.js) in the
# background on 127.0.0.1:389 and waits until it answers; "start.sh stop" stops it.
# Needs root (port 389, /etc/hosts) and ldapsearch (ldap-utils). It first points the names
# the program uses for the directory (rootDSE, the domain, its first label and the domain
# controller's dnsHostName from directory.ldif) at this machine in /etc/hosts, where missing.
# Log: $AD_LOG (default /tmp/activedirectory-standin.log); pid in /tmp/activedirectory-standin.pid.
cd "$(dirname "$0")" || exit 1
PIDFILE=/tmp/activedirectory-standin.pid
LOG=${AD_LOG:-/tmp/activedirectory-standin.log}

running() { [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; }
answers() { ldapsearch -x -H ldap://127.0.0.1 -b "" -s base -LLL defaultNamingContext >/dev/null 2>&1; }

if [ "$1" = stop ]; then
  running && kill "$(cat "$PIDFILE")" && for _ in $(seq 1 20); do running || break; sleep 0.25; done
  rm -f "$PIDFILE"
  exit 0
fi

DOMAIN=$(sed -n 's/^defaultNamingContext: *//p' directory.ldif | sed 's/DC=//gI; s/,/./g')
DC_HOST=$(sed -n 's/^dnsHostName: *//p' directory.ldif)
for name in rootDSE "$DOMAIN" "${DOMAIN%%.*}" "$DC_HOST"; do
  awk -v n="$name" '!/^[[:space:]]*#/ { for (i = 2; i <= NF; i++) if (tolower($i) == tolower(n)) found = 1 }
    END { exit !found }' /etc/hosts || echo "127.0.0.1 $name" >> /etc/hosts
done

[ -d node_modules ] || npm ci --no-audit --no-fund >/dev/null || exit 1

if answers; then
  echo "Active Directory stand-in already answering on 127.0.0.1:389"
  exit 0
fi
nohup node server.js 389 127.0.0.1 </dev/null >"$LOG" 2>&1 &
echo $! > "$PIDFILE"
for _ in $(seq 1 60); do
  if answers; then
    echo "Active Directory stand-in running on 127.0.0.1:389 (pid $(cat "$PIDFILE"), log $LOG)"
    exit 0
  fi
  running || break
  sleep 0.5
done
echo "Active Directory stand-in did not start; see $LOG" >&2
tail -n 20 "$LOG" >&2
running && kill "$(cat "$PIDFILE")"
rm -f "$PIDFILE"
exit 1
