#!/usr/bin/env bash
# Starts the site on http://127.0.0.1:PORT/ (default 8080) until stopped with Ctrl-C:
#   ./start.sh [--port PORT]
# It builds the site if needed, makes src/App_Data/GarbeRel.db from the schema when it is missing,
# and runs a mail sink on the port Web.config names (the mails it takes are printed to .run/mail.log).
set -e
source "$(dirname "$0")/scripts/site.sh"
PORT=8080
while [ $# -gt 0 ]; do
    case "$1" in
        --port) PORT="$2"; shift 2 ;;
        *) echo "usage: $0 [--port PORT]" >&2; exit 2 ;;
    esac
done
build_site
make_db "$ROOT/src"
SMTP=$(sed -n 's/.*<network host="127.0.0.1" port="\([0-9]*\)".*/\1/p' "$ROOT/src/Web.config")
RUN="$ROOT/.run"
mkdir -p "$RUN"
trap 'stop_all "$RUN"' EXIT
trap 'exit 0' INT TERM
serve "$ROOT/src" "$PORT" "$SMTP" "$RUN"
wait_up "$PORT"
echo "The site is at http://127.0.0.1:$PORT/ (sign in at /Admin/Login); Ctrl-C stops it."
wait
