#!/usr/bin/env bash
# Serves src/ at http://127.0.0.1:$PORT/Index.aspx (PORT 8080 by default) until stopped:
# nginx on PORT, fastcgi-mono-server4 on PORT+1.
set -e
PORT=${PORT:-8080}
site=$(cd "$(dirname "$0")/src" && pwd)
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$((PORT + 1));
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$((PORT + 1)) &
trap 'kill $!; rm -r "$run"' EXIT
nginx -c "$run/nginx.conf"
