#!/usr/bin/env bash
# Builds the site and the tests, starts the site the way start.sh does but on free ports of its
# own, in a copy of src/ over a fresh database made from the schema, runs the tests, stops the
# servers and prints "N passed, N failed". Arguments go to xunit's console runner, e.g.
#   ./test.sh -class GarbeRel.Tests.SignInTests
set -e
source "$(dirname "$0")/scripts/site.sh"
RUN=$(mktemp -d /tmp/garberel-test.XXXXXX)
trap 'stop_all "$RUN"; rm -rf "$RUN"' EXIT
# Builds and copies one at a time, so that test runs side by side do not share a half-built tree.
(
    flock 9
    build_site
    dotnet build "$ROOT/tests/GarbeRel.Tests/GarbeRel.Tests.csproj" -nologo -v q -clp:"ErrorsOnly;NoSummary"
    mkdir -p "$RUN/site" "$RUN/tests"
    tar -C "$ROOT/src" --exclude=./obj --exclude=./UserUpload --exclude='./App_Data/*.db' -cf - . | tar -C "$RUN/site" -xf -
    (cd "$ROOT/src" && find UserUpload -name .gitkeep 2>/dev/null | tar -T - -cf - | tar -C "$RUN/site" -xf -)
    cp -r "$ROOT/tests/GarbeRel.Tests/bin/." "$RUN/tests/"
) 9> /tmp/garberel-build.lock
make_db "$RUN/site"
PORT=$(free_port)
SMTP=$(free_port)
sed -i "s/<network host=\"127.0.0.1\" port=\"[0-9]*\"/<network host=\"127.0.0.1\" port=\"$SMTP\"/" "$RUN/site/Web.config"
serve "$RUN/site" "$PORT" "$SMTP" "$RUN"
wait_up "$PORT"
set +e
GARBEREL_URL="http://127.0.0.1:$PORT" GARBEREL_SITE="$RUN/site" GARBEREL_DB="$RUN/site/App_Data/GarbeRel.db" \
GARBEREL_MAIL_LOG="$RUN/mail.log" \
    mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.4.1/tools/net472/xunit.console.exe" \
    "$RUN/tests/GarbeRel.Tests.dll" -noshadow "$@" | tee "$RUN/xunit.log"
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$RUN/xunit.log" | tail -1)
if [ -z "$summary" ]; then
    echo "0 passed, 0 failed (the test runner gave no summary)"
    exit 1
fi
read -r total errors failed skipped <<< "$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$failed" = 0 ] && [ "$errors" = 0 ]
