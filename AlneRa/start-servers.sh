#!/bin/bash
# Starts the live service's servers on 127.0.0.1 (installing the Debian packages where missing):
# MariaDB with the databases and logins of sql/schema.sql, an FTP server on port 2121 and an HTTP
# server on port 8021. The FTP root is the HTTP server's PENDING_REVIEW_PATH folder. Safe to run again.
set -e
cd "$(dirname "$0")"
WWW=/var/lib/alnera-live/www
if ! command -v mariadbd >/dev/null || ! /usr/bin/python3 -c 'import pyftpdlib' 2>/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server python3-pyftpdlib
fi
listening() { (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
wait_for() { for i in $(seq 50); do listening "$1" && return 0; sleep 0.2; done; echo "nothing on port $1" >&2; return 1; }
listening 3306 || service mariadb start
wait_for 3306
mariadb < sql/schema.sql
mkdir -p "$WWW/FlightLiveCDN/MOD" "$WWW/FlightLiveCDN/Aerocache" "$WWW/PENDING_REVIEW_PATH/MOD" "$WWW/PENDING_REVIEW_PATH/Aerocache"
if ! listening 2121; then
    setsid /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d "$WWW/PENDING_REVIEW_PATH" \
        -u FTP_USERNAME -P FTP_PASSWORD > /tmp/alnera-ftp.log 2>&1 < /dev/null &
fi
if ! listening 8021; then
    setsid /usr/bin/python3 -m http.server --bind 127.0.0.1 --directory "$WWW" 8021 > /tmp/alnera-http.log 2>&1 < /dev/null &
fi
wait_for 2121
wait_for 8021
