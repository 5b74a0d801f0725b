#!/usr/bin/env bash
# Builds and starts (or stops) the GARTANO web access site: fastcgi-mono-server4 from Debian behind nginx on 127.0.0.1.
# Usage: site.sh start [port] [--no-build] | site.sh stop [port]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
site=$(cd "$here/../site" && pwd)
cmd=${1:-start}
port=${2:-8080}
run=/tmp/gartano-site-$port

stop() {
	if [ -f "$run/nginx.pid" ]; then kill "$(cat "$run/nginx.pid")" 2>/dev/null || true; fi
	if [ -f "$run/fastcgi.pid" ]; then kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true; fi
	rm -f "$run/nginx.pid" "$run/fastcgi.pid" "$run/fastcgi.socket"
}

case "$cmd" in
stop)
	stop
	;;
start)
	if [ "${3:-}" != "--no-build" ]; then
		dotnet build "$here/../GARTANO.csproj" -c Release -nologo -v:q
	fi
	stop
	mkdir -p "$run" "$site/Icons/Custom/Extensions"    # the customer's own icons, none here
	sed -e "s|@PORT@|$port|g" -e "s|@RUN@|$run|g" -e "s|@SITE@|$site|g" "$here/nginx.conf" >"$run/nginx.conf"
	nohup fastcgi-mono-server4 --applications=/:"$site" --socket=unix --filename="$run/fastcgi.socket" \
		--printlog --loglevels=Standard >"$run/fastcgi.log" 2>&1 &
	echo $! >"$run/fastcgi.pid"
	for _ in $(seq 100); do [ -S "$run/fastcgi.socket" ] && break; sleep 0.1; done
	chmod 666 "$run/fastcgi.socket"    # nginx's workers run as another user when started as root
	nginx -c "$run/nginx.conf" -p "$run" -e "$run/nginx-error.log"
	echo "GARTANO site: http://127.0.0.1:$port/ (logs in $run)"
	;;
esac
