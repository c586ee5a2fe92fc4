#!/usr/bin/env bash
# Serves src/ at http://127.0.0.1:$PORT/ (8080 by default) in the foreground:
# fastcgi-mono-server4 on 127.0.0.1:$PORT+1, nginx in front on 127.0.0.1:$PORT.
# Both are stopped on exit.
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
tmp=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$tmp"' EXIT
trap 'exit 0' INT TERM
cat > "$tmp/nginx.conf" <<CONF
user root;
daemon off;
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $tmp;
    server {
        listen 127.0.0.1:$port;
        root $here/src;
        location / {
            include /etc/nginx/fastcgi.conf;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$((port + 1));
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$here/src" /socket=tcp:127.0.0.1:$((port + 1)) &
nginx -e "$tmp/error.log" -c "$tmp/nginx.conf" &
echo "Serving http://127.0.0.1:$port/"
wait
