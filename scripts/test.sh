#!/usr/bin/env bash
# Builds everything and runs the tests against PostgreSQL (WinForms tests need a display: Xvfb).
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/setup.sh
source scripts/db.sh
dotnet build DematReport.slnx
xvfb-run -a dotnet test DematReport.slnx --no-build "$@"
