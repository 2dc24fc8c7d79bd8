#!/usr/bin/env bash
# Builds everything and runs the tests against PostgreSQL (WinForms tests need a display: Xvfb).
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/setup.sh
scripts/db.sh
export SYLENOR_DB="Host=localhost;Database=sylenor;Username=sylenor;Password=sylenor"
dotnet build DematReport.slnx
xvfb-run -a dotnet test DematReport.slnx --no-build "$@"
