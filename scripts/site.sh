#!/usr/bin/env bash
# Shared by start.sh and test.sh: build the site, make its database, and serve a site folder with
# fastcgi-mono-server4 behind nginx, beside a mail sink, all on 127.0.0.1.
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"

build_site() {
    dotnet build "$ROOT/src/GarbeRel.csproj" -nologo -v q -clp:"ErrorsOnly;NoSummary" "$@"
}

# make_db DIR: DIR/App_Data/GarbeRel.db from the schema when it is missing.
make_db() {
    local db="$1/App_Data/GarbeRel.db"
    [ -f "$db" ] || sqlite3 "$db" < "$ROOT/src/App_Data/Schema.sql"
}

free_port() {
    python3 -c 'import socket; s=socket.socket(); s.bind(("127.0.0.1",0)); print(s.getsockname()[1]); s.close()'
}

# serve SITE_DIR PORT SMTP_PORT RUN_DIR: starts the mail sink, fastcgi-mono-server4 and nginx in
# the background; their pids go to RUN_DIR/pids, the mail sink's output to RUN_DIR/mail.log.
serve() {
    local site="$1" port="$2" smtp="$3" run="$4"
    local fcgi; fcgi=$(free_port)
    mkdir -p "$run/nginx"
    : > "$run/pids"
    python3 -u -W ignore -m smtpd -n -c DebuggingServer "127.0.0.1:$smtp" > "$run/mail.log" 2>&1 &
    echo $! >> "$run/pids"
    MONO_IOMAP=all fastcgi-mono-server4 "/applications=/:$site/" "/socket=tcp:127.0.0.1:$fcgi" > "$run/fastcgi.log" 2>&1 &
    echo $! >> "$run/pids"
    cat > "$run/nginx.conf" <<CONF
worker_processes 1;
daemon off;
pid $run/nginx.pid;
error_log $run/nginx/error.log;
events { worker_connections 256; }
http {
    access_log off;
    client_body_temp_path $run/nginx/body;
    fastcgi_temp_path $run/nginx/fastcgi;
    proxy_temp_path $run/nginx/proxy;
    uwsgi_temp_path $run/nginx/uwsgi;
    scgi_temp_path $run/nginx/scgi;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:$port;
        location / {
            root $site;
            fastcgi_pass 127.0.0.1:$fcgi;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
    nginx -c "$run/nginx.conf" > "$run/nginx/out.log" 2>&1 &
    echo $! >> "$run/pids"
}

# wait_up PORT: until the site answers its sign-in page (the first answer compiles it).
wait_up() {
    for _ in $(seq 1 180); do
        [ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$1/Admin/Login")" = 200 ] && return 0
        sleep 1
    done
    echo "the site did not start on port $1" >&2
    return 1
}

stop_all() {
    local run="$1"
    [ -f "$run/pids" ] || return 0
    while read -r pid; do kill "$pid" 2>/dev/null; done < "$run/pids"
    wait 2>/dev/null
    rm -f "$run/pids"
}
