#!/usr/bin/env bash
# Starts the program as a user would: builds it if needed, then runs it from the folder that
# holds WebQuery.exe (toolbar images and WebQuery.lic are relative to the working folder).
set -euo pipefail
cd "$(dirname "$0")"

dotnet build src/WebQuery.csproj -nologo -v q

cd src/bin/Debug/net48
MONO_IOMAP=all mono WebQuery.exe
