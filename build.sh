#!/usr/bin/env bash
# Installs what is missing (Debian packages, NuGet and npm restores) and builds the whole solution.
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v fastcgi-mono-server4 >/dev/null || need+=(mono-fastcgi-server4)
command -v nginx >/dev/null || need+=(nginx-light)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
[ -d web/node_modules/jquery-easyui ] || npm install --prefix web --no-audit --no-fund --silent
dotnet build WebDisk.sln -nologo -v q
