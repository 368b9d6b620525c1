#!/usr/bin/env bash
# Builds every part, its stand-ins (stubs/, the C ones with the machine's cc), the examples and the tests into out/.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
dotnet build examples/Examples.csproj -nologo -v q -clp:ErrorsOnly
