#!/usr/bin/env bash
# Sets up the machine, builds every project of Enterprise.sln and runs every test project.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup-machine.sh
export MONO_IOMAP=all
dotnet build Enterprise.sln -nologo -v:q -clp:NoSummary
for t in tests/*/*.csproj; do
  dotnet test "$t" --no-build -nologo
done
