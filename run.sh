#!/bin/bash
# Builds the player (the game on the host stand-ins) and runs it under mono-boehm; options: see README.
# ARTIFACTS=dir builds into that folder instead of the projects' own bin/ and obj/.
set -e
d="$(dirname "$0")"
args=()
[ -n "$ARTIFACTS" ] && args=(--artifacts-path "$ARTIFACTS")
log=$(dotnet build "$d/stubs/Player/Player.csproj" -nologo -v q -clp:ErrorsOnly "${args[@]}") || { echo "$log" >&2; exit 1; }
if [ -n "$ARTIFACTS" ]; then out="$ARTIFACTS/bin/Player/debug"; else out="$d/stubs/Player/bin/Debug/net48"; fi
exec mono-boehm "$out/Player.exe" "$@"
