#!/usr/bin/env bash
# Starts PrinoVex Exchange Export with its stand-ins: the Active Directory stand-in on this
# machine and a working copy of the Exchange server's mailboxes (REDEMPTION_EXCHANGE_DIR).
set -e
cd "$(dirname "$0")"
bash stubs/activedirectory/start.sh
export REDEMPTION_EXCHANGE_DIR="${REDEMPTION_EXCHANGE_DIR:-$HOME/.prinovex/exchange}"
if [ ! -d "$REDEMPTION_EXCHANGE_DIR" ]; then
  mkdir -p "$REDEMPTION_EXCHANGE_DIR"
  cp -r stubs/exchange/. "$REDEMPTION_EXCHANGE_DIR"
fi
dotnet build 003_225Exchangeorig/ExchangeExport.csproj
# Worker threads pump messages (Application.DoEvents); with X input methods on, Mono can crash.
export MONO_WINFORMS_XIM_STYLE=disabled
cd 003_225Exchangeorig/bin/Debug/net48
exec mono ExchangeExport.exe
