#!/bin/bash
# Builds, starts the server stand-in and runs the installer's jobs; run under Xvfb.
cd "$(dirname "$0")/.." && dotnet build -o bin/out || exit 1
export HOME=$(mktemp -d)
sh stubs/serve.sh & srv=$!; sleep 2
pass=0 fail=0
check() { if eval "$1"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAILED: $1"; fi; }
mono bin/out/NortaNix.exe /cpu & app=$!
xdotool search --sync --name "NortaNix Setup" key Return; sleep 3; kill $app
check '[ -f $HOME/.local/share/NortaNix/lite.txt ]'
mono bin/out/NortaNix.exe /silent /dir=$HOME/d /log=$HOME/log
check '[ -f $HOME/d/full.txt ] && grep -q Installed $HOME/log'
mono bin/out/NortaNix.exe /s /dir=$HOME/log /log=$HOME/bad
check 'grep -q Failed $HOME/bad'
check 'mono bin/out/NortaNix.exe /s /log=/'
kill $srv
echo "$pass passed, $fail failed"; [ $fail = 0 ]
