#!/bin/bash
# The README's test command: installs what is missing, builds the web project, starts MariaDB (db/*.sql),
# fastcgi-mono-server4 and nginx on a copy of the web root with the test-only login module, runs the NUnit tests
# (arguments go to dotnet test, e.g. --filter), stops what it started and prints 'N passed, N failed'.
# OBNELIX_RUN (run folder), OBNELIX_PORT (web port; MariaDB takes port+10), OBNELIX_KEEP=1 leaves the site up;
# `tests/run.sh --stop` stops a kept site.
source "$(dirname "$0")/../scripts/services.sh"
RUN="${OBNELIX_RUN:-$ROOT/run/test}"
PORT="${OBNELIX_PORT:-18080}"
DBPORT=$((PORT + 10))
mkdir -p "$RUN"
stop_all "$RUN"
[ "$1" = "--stop" ] && exit 0

install_packages chromium chromium-driver || { echo "could not install the Debian packages"; exit 1; }
echo "building the web project"
build_web "$RUN/bin" "$RUN/obj-web" || { echo "0 passed, 1 failed"; exit 1; }
rm -rf "$RUN/www"
cp -a "$ROOT/src/ObneLix" "$RUN/www"
rm -rf "$RUN/www/bin" "$RUN/www/obj" "$RUN/www/Error"/*.txt
cp -a "$RUN/bin" "$RUN/www/bin"
mkdir -p "$RUN/www/App_Code" "$RUN/www/Error"
cp "$ROOT/tests/Support/TestLoginModule.cs" "$RUN/www/App_Code/"
install_alertify "$RUN/www" || echo "alertify.js could not be installed"
python3 - "$RUN/www/Web.config" "$DBPORT" <<'PY'
import re, sys
path, port = sys.argv[1], sys.argv[2]
s = open(path).read()
s = re.sub(r'Port=\d+;Database=obnelix', 'Port=%s;Database=obnelix' % port, s)
s = s.replace('<system.web>', '<system.web>\n    <httpModules><add name="TestLogin" type="TestLoginModule" /></httpModules>', 1)
open(path, 'w').write(s)
PY
echo "starting MariaDB on port $DBPORT"
if ! start_db "$RUN" "$DBPORT"; then
    [ -z "$OBNELIX_LENIENT" ] && { stop_all "$RUN"; echo "0 passed, 1 failed"; exit 1; }
fi
echo "starting the site on port $PORT"
start_web "$RUN" "$RUN/www" "$PORT" || { stop_all "$RUN"; echo "0 passed, 1 failed"; exit 1; }

export OBNELIX_URL="http://127.0.0.1:$PORT/"
export OBNELIX_DB="Server=127.0.0.1;Port=$DBPORT;Database=obnelix;User ID=obnelix;Password=obnelix;Allow User Variables=true;Convert Zero Datetime=true"
export OBNELIX_WWW="$RUN/www"
echo "building the tests"
rm -rf "$RUN/tests-bin"
if ! dotnet build "$ROOT/tests/ObneLix.Tests.csproj" -nologo -o "$RUN/tests-bin" -p:IntermediateOutputPath="$RUN/obj-tests/" \
    -p:ObneLixBin="$RUN/bin/" >"$RUN/test.log" 2>&1; then
    grep -E " error " "$RUN/test.log" | sed -E 's/ \[.*//' | sort -u
    [ -z "$OBNELIX_KEEP" ] && stop_all "$RUN"
    echo "0 passed, 1 failed"; exit 1
fi
# The in-process tests (the data-access helper) read the same connection string the site reads.
cat > "$RUN/tests-bin/ObneLix.Tests.dll.config" <<XML
<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <connectionStrings><add name="ConStrSaralSystem" connectionString="$OBNELIX_DB" /></connectionStrings>
</configuration>
XML
dotnet test "$RUN/tests-bin/ObneLix.Tests.dll" --logger "console;verbosity=normal" "$@" 2>&1 | tee -a "$RUN/test.log" \
    | grep -vE "^\s*$|^\s+Passed [A-Za-z]"
[ -z "$OBNELIX_KEEP" ] && stop_all "$RUN"

passed=$(grep -E "^\s+Passed: +[0-9]+$" "$RUN/test.log" | grep -oE "[0-9]+" | tail -1); passed=${passed:-0}
failed=$(grep -E "^\s+Failed: +[0-9]+$" "$RUN/test.log" | grep -oE "[0-9]+" | tail -1); failed=${failed:-0}
if [ $((passed + failed)) -eq 0 ] && grep -qE "error (CS|MSB)[0-9]+" "$RUN/test.log"; then failed=1; fi
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
