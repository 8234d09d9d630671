#!/usr/bin/env bash
# Builds the site, starts it, runs the tests against it, stops it.
set -e
cd "$(dirname "$0")"
export PORT=${PORT:-8080}
dotnet build src
setsid ./start.sh > start.log 2>&1 &
trap "kill -- -$!" EXIT
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:$PORT/Index.aspx && break; sleep 1; done
dotnet test tests
