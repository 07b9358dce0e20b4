#!/bin/bash
# Shared by scripts/start.sh and tests/run.sh: installs what the program needs, and starts and
# stops its MariaDB, fastcgi-mono-server4 and nginx under one run folder, keeping their PIDs there.
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
export MONO_IOMAP=all

# Arguments name more packages (the tests' browser).
install_packages() {
    local missing=""
    for p in mono-complete mono-fastcgi-server4 nginx mariadb-server "$@"; do
        dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
    done
    if [ -n "$missing" ]; then
        apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null || return 1
    fi
}

# Builds the web project into $1 (its bin folder) with intermediates under $2.
build_web() {
    mkdir -p "$2"
    dotnet build "$ROOT/src/ObneLix.csproj" -nologo -o "$1" -p:IntermediateOutputPath="$2/" >"$2/build.log" 2>&1 \
        || { grep -E " error " "$2/build.log" | sed -E 's/ \[.*//' | sort -u; return 1; }
}

# alertify.js from the npm registry, into the web root's Scripts/lib (not tracked).
install_alertify() {
    local www="$1"
    if [ ! -f "$ROOT/node_modules/alertify.js/dist/js/alertify.js" ]; then
        (cd "$ROOT" && npm install --no-save --silent alertify.js@1.0.12 >/dev/null 2>&1) || return 1
    fi
    mkdir -p "$www/Scripts/lib"
    cp "$ROOT/node_modules/alertify.js/dist/js/alertify.js" "$www/Scripts/lib/alertify.js"
    cp "$ROOT/node_modules/alertify.js/dist/css/alertify.css" "$www/Scripts/lib/alertify.css" 2>/dev/null || true
}

# start_db RUN PORT: a throwaway MariaDB in RUN/db, the database and user, and every db/*.sql.
start_db() {
    local run="$1" port="$2" data="$1/db"
    rm -rf "$data" "$run/dbtmp"; mkdir -p "$data" "$run/dbtmp"
    mariadb-install-db --no-defaults --datadir="$data" --user=root --auth-root-authentication-method=normal \
        --skip-test-db --lower-case-table-names=1 >"$run/db-install.log" 2>&1 || { cat "$run/db-install.log"; return 1; }
    mariadbd --no-defaults --datadir="$data" --socket="$data/mysqld.sock" --port="$port" --bind-address=127.0.0.1 \
        --user=root --lower_case_table_names=1 --tmpdir="$run/dbtmp" --log-error="$run/mariadb.log" --pid-file="$data/mariadbd.pid" \
        --sql-mode="NO_ENGINE_SUBSTITUTION" --max-connections=500 2>>"$run/mariadb.log" &
    echo $! > "$run/mariadbd.pid"
    for i in $(seq 1 100); do
        mariadb-admin --no-defaults --socket="$data/mysqld.sock" -uroot ping >/dev/null 2>&1 && break
        sleep 0.2
    done
    mariadb --no-defaults --socket="$data/mysqld.sock" -uroot -e "CREATE DATABASE obnelix CHARACTER SET utf8mb4; CREATE USER 'obnelix'@'127.0.0.1' IDENTIFIED BY 'obnelix'; CREATE USER 'obnelix'@'localhost' IDENTIFIED BY 'obnelix'; GRANT ALL ON obnelix.* TO 'obnelix'@'127.0.0.1'; GRANT ALL ON obnelix.* TO 'obnelix'@'localhost'; GRANT SELECT ON mysql.proc TO 'obnelix'@'127.0.0.1';" || return 1
    local failed=0
    for f in "$ROOT"/db/*.sql; do
        if ! mariadb --no-defaults --socket="$data/mysqld.sock" -uroot obnelix < "$f" 2>"$run/db-load.err"; then
            echo "db: $(basename "$f"): $(cat "$run/db-load.err")"; failed=1
        fi
    done
    return $failed
}

# start_web RUN WWW PORT: the web root WWW served by fastcgi-mono-server4 behind nginx on PORT.
start_web() {
    local run="$1" www="$2" port="$3" fport=$(( $3 + 1 ))
    mkdir -p "$run/nginx"
    cat > "$run/nginx/nginx.conf" <<NGINX
daemon off;
worker_processes 1;
pid $run/nginx/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 256; }
http {
    include /etc/nginx/mime.types;
    access_log $run/nginx/access.log;
    client_body_temp_path $run/nginx/body;
    proxy_temp_path $run/nginx/proxy;
    fastcgi_temp_path $run/nginx/fastcgi;
    uwsgi_temp_path $run/nginx/uwsgi;
    scgi_temp_path $run/nginx/scgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:$port;
        root $www;
        index Default.aspx;
        # The code links the report folder as report/ (lower case) while it is Report/; Mono on Linux tells
        # the two apart (MONO_IOMAP does not change that), so the host serves report/ from Report/.
        rewrite ^/report/(.*)$ /Report/\$1;
        location / {
            fastcgi_pass 127.0.0.1:$fport;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_index Default.aspx;
            fastcgi_read_timeout 300;
        }
    }
}
NGINX
    fastcgi-mono-server4 /applications=/:"$www" /socket=tcp:127.0.0.1:$fport /loglevels=Error >"$run/fastcgi.log" 2>&1 &
    echo $! > "$run/fastcgi.pid"
    nginx -c "$run/nginx/nginx.conf" >"$run/nginx.log" 2>&1 &
    echo $! > "$run/nginx.pid"
    for i in $(seq 1 150); do
        [ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/Default.aspx")" = "200" ] && return 0
        sleep 0.4
    done
    echo "web: the site did not answer on port $port"; tail -20 "$run/fastcgi.log"; return 1
}

# Stops only what this run folder started.
stop_all() {
    local run="$1"
    for n in nginx fastcgi mariadbd; do
        if [ -f "$run/$n.pid" ]; then
            kill "$(cat "$run/$n.pid")" 2>/dev/null
            rm -f "$run/$n.pid"
        fi
    done
    sleep 0.5
}
