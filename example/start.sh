#!/usr/bin/env bash
# Starts the example: builds DXControls.dll into example/bin, then serves the page with
# mono-fastcgi-server4 behind nginx on 127.0.0.1 until stopped (Ctrl+C).
# PORT (default 8080) is nginx's port; the FastCGI server listens on PORT+1.
set -e
cd "$(dirname "$0")"
site=$(pwd)
port=${PORT:-8080}
dotnet build ../src/DXControls.csproj -c Release -o bin -nologo -v q
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
user $(id -un);
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log off;
  client_body_temp_path $run;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location /dxtb/ { alias $site/../src/dxtb/; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$((port + 1));
    }
  }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 130' INT TERM
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:$((port + 1)) &
nginx -p "$run" -c "$run/nginx.conf" &
echo "DXTB example: http://127.0.0.1:$port/Default.aspx"
wait -n
