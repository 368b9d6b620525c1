#!/usr/bin/env bash
# Builds everything (build.sh), then runs all tests under Mono inside Xvfb and prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
./build.sh || exit 1
log=$(mktemp)
xvfb-run -a mono out/xunit.console.exe out/Tests.dll -noshadow -parallel none "$@" 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" | tail -1 |
	{ read -r total errors failed skipped && echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed" || echo "0 passed, 1 failed"; }
rm -f "$log"
exit "$rc"
