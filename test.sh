#!/usr/bin/env bash
# Builds the library and the site, makes the sample database afresh, then runs every test.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build 002_webSample1/src/webSample1/webSample1.csproj
bash 002_webSample1/db/setup.sh
dotnet test tests/EasyBuildSQL.Tests
bash tests/pages.sh
