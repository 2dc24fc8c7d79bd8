#!/usr/bin/env bash
# Starts DEMAT_REPORT under Mono with the host's stand-ins beside it (PostgreSQL with the schema and
# the doctor account), on the user's display or under Xvfb when there is none. The arguments go to
# the program: none for the login dialog, or hex(user)|hex(password).
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/setup.sh
source scripts/db.sh
dotnet build 003_DEMATREPORT/DEMAT_REPORT.csproj -v quiet -nologo -clp:NoSummary
program=003_DEMATREPORT/bin/Debug/net48/DEMAT_REPORT.exe
if [ -n "${DISPLAY:-}" ]; then
  exec mono "$program" "$@"
else
  exec xvfb-run -a mono "$program" "$@"
fi
