#!/bin/bash
# Starts ObneLix: MariaDB (port 13306, as Web.config names it) with the schema and seed data of
# db/, fastcgi-mono-server4 serving src/ObneLix, and nginx in front; prints the URL.
# Stop it with scripts/stop.sh.
source "$(dirname "$0")/services.sh"
RUN="$ROOT/run/app"
PORT="${OBNELIX_PORT:-8080}"
mkdir -p "$RUN"
stop_all "$RUN"
install_packages || { echo "could not install the Debian packages"; exit 1; }
build_web "$ROOT/src/ObneLix/bin" "$RUN/obj" || exit 1
install_alertify "$ROOT/src/ObneLix" || echo "alertify.js could not be installed"
start_db "$RUN" 13306 || exit 1
start_web "$RUN" "$ROOT/src/ObneLix" "$PORT" || exit 1
echo "ObneLix is running: http://127.0.0.1:$PORT/Default.aspx"
