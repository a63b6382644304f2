#!/usr/bin/env bash
# Runs a command with DownLoadFile's two servers up on 127.0.0.1, where Properties.Settings'
# defaults point: the SQL Server stand-in (stubs/sqlserver, port 1433) and a real FTP server
# (Debian's python3-pyftpdlib, port 21, user ftpuser, over DownLoadFile/ftproot).
# Stops both afterwards and exits with the command's status.
# Usage: bash DownLoadFile/with-servers.sh COMMAND [ARGS...]
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
exec 8>/tmp/downloadfile-servers.lock
flock 8
/usr/bin/python3 "$root/stubs/sqlserver/tds_sqlite.py" 1433 8>&- &
sql=$!
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -d "$root/DownLoadFile/ftproot" -u ftpuser -P ftpuser >/dev/null 2>&1 8>&- &
ftp=$!
trap 'kill $sql $ftp' EXIT
for port in 1433 21; do
  for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
done
status=0
"$@" || status=$?
exit $status
