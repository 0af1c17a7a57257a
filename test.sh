#!/usr/bin/env bash
# Builds iRs2 (App_Code/*.cs with Default.aspx.cs by mcs, so compile errors show at once), starts it by
# start.sh on a fresh copy of the site (schema + sample), runs the xunit tests in tests/ over HTTP
# against it, and stops what it started.  Usage: bash test.sh [port, default 8090]
set -eu
cd "$(dirname "$0")"
port=${1:-8090}
tmp=$(mktemp -d)
mcs -target:library -r:System.Web.dll -r:System.Web.Extensions.dll -r:System.Configuration.dll -r:System.Data.dll \
  -r:Mono.Data.Sqlite.dll -out:"$tmp/iRs2.dll" src/iRs2/App_Code/*.cs src/iRs2/Default.aspx.cs
cp -r src/iRs2 "$tmp/site"
rm -f "$tmp/site/App_Data/irs2.db"
bash start.sh "$port" "$tmp/site" > "$tmp/start.log" 2>&1 &
site_pid=$!
trap 'kill $site_pid; wait $site_pid || true; rm -rf "$tmp"' EXIT
# The host compiles the site on its first request.
for i in $(seq 120); do
  curl -s -o /dev/null "http://127.0.0.1:$port/Default.aspx" && break
  sleep 1
done
IRS2_URL="http://127.0.0.1:$port/Default.aspx" IRS2_SITE="$tmp/site" dotnet test tests/iRs2.Tests
