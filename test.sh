#!/bin/bash
# Builds the game, the stand-ins and the tests, then runs every test under mono-boehm.
# Extra arguments go to xunit's console runner (e.g. -class TestName).
# ARTIFACTS=dir builds into that folder instead of the projects' own bin/ and obj/.
set -e
cd "$(dirname "$0")"
args=()
[ -n "$ARTIFACTS" ] && args=(--artifacts-path "$ARTIFACTS")
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly "${args[@]}"
if [ -n "$ARTIFACTS" ]; then out="$ARTIFACTS/bin/Tests/debug"; else out=tests/bin/Debug/net48; fi
set +e
log=$(mktemp)
(cd "$out" && mono-boehm runner/xunit.console.exe Tests.dll -noshadow -parallel none -nologo "$@") | tee "$log"
rc=${PIPESTATUS[0]}
set -- $(grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' "$log" | tail -1 | grep -oE '[0-9]+')
rm -f "$log"
[ $# = 3 ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$(($1 - $2 - $3)) passed, $(($2 + $3)) failed"
exit $rc
