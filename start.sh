#!/usr/bin/env bash
# Starts the game as the device does: the runtime hands it /Application (its data) and /Documents (its saves).
# Usage: ./start.sh [touch-script]
set -e
root=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$root/Documents"
ln -sfn "$root/Application" /Application
ln -sfn "$root/Documents" /Documents
out=$(dotnet build "$root/src/Mellavia.csproj" -c Release -nologo -v q 2>&1) || { echo "$out" >&2; exit 1; }
exec dotnet "$root/src/bin/Release/net10.0/Mellavia.dll" "$@"
