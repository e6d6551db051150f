#!/bin/sh
# Stand-in for the package download server: makes full.zip and lite.zip, each holding a text file
# that names its package, and serves them on 127.0.0.1:8765 until it is ended.
cd "$(mktemp -d)"
for p in full lite; do echo $p > $p.txt; python3 -m zipfile -c $p.zip $p.txt; done
exec python3 -m http.server 8765 --bind 127.0.0.1
