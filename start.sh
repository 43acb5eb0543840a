#!/bin/sh
# Builds the site, starts MariaDB with the schema and a database user, the FastCGI server and nginx,
# and prints the URL and the database values to call it with. PORT and FCGI_PORT choose the ports.
set -e
cd "$(dirname "$0")"
ROOT=$(pwd)
SITE=$ROOT/src
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}

dotnet build "$SITE/PreviousTrades.csproj" -nologo -v q

service mariadb start
mysql -e "CREATE DATABASE IF NOT EXISTS trades; CREATE USER IF NOT EXISTS 'trader'@'%' IDENTIFIED BY 'trader'; GRANT ALL ON trades.* TO 'trader'@'%';"
mysql trades < db/schema.sql

mkdir -p .run
fastcgi-mono-server4 /applications=/:$SITE /socket=tcp:127.0.0.1:$FCGI_PORT > .run/fastcgi.log 2>&1 &
echo $! > .run/fastcgi.pid

cat > .run/nginx.conf <<CONF
pid $ROOT/.run/nginx-master.pid;
error_log $ROOT/.run/nginx-error.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
nginx -c $ROOT/.run/nginx.conf -g 'daemon off;' > .run/nginx.log 2>&1 &
echo $! > .run/nginx.pid

echo "URL: http://127.0.0.1:$PORT/FrontEnd/PreviousTrades.aspx"
echo "DBIP=127.0.0.1 DBName=trades DBUID=trader DBPWD=trader"
