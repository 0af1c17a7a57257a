#!/usr/bin/env bash
# Starts iRs2 on 127.0.0.1:PORT (default 8080): nginx in front of Mono's FastCGI ASP.NET server.
# On a first start it loads App_Data/schema.sql and sample.sql into App_Data/irs2.db, and it makes
# the photo folder that connection string "file" in web.config names.
# Usage: bash start.sh [port] [site folder, default src/iRs2]; it runs until Ctrl-C or SIGTERM.
set -eu
port=${1:-8080}
site=$(cd "${2:-$(dirname "$0")/src/iRs2}" && pwd)
run=/tmp/irs2-$port
if [ ! -f "$site/App_Data/irs2.db" ]; then
  cat "$site/App_Data/schema.sql" "$site/App_Data/sample.sql" | sqlite3 "$site/App_Data/irs2.db"
fi
mkdir -p "$(sed -n 's/.*name="file" connectionString="\([^"]*\)".*/\1/p' "$site/web.config")" "$run"
cat > "$run/nginx.conf" <<EOF
user root;
pid $run/nginx.pid;
daemon off;
events {}
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$port;
    root $site;
    index Default.aspx;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass unix:$run/fcgi.sock;
    }
  }
}
EOF
rm -f "$run/fcgi.sock"
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$run/fcgi.sock" &
nginx -e "$run/error.log" -c "$run/nginx.conf" &
wait
