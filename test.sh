#!/usr/bin/env bash
# Builds the solution and runs the tests under Xvfb and Mono; on a fresh machine it first
# installs from Debian's packages what the build and the tests need.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

packages="mono-devel xvfb xauth mariadb-server iputils-ping rime-data-pinyin-simp rime-data-wubi gcc fonts-arphic-gbsn00lp"
missing=""
for p in $packages; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing || exit 1
fi

bash db.sh || exit 1
dotnet build LoginDemo.sln -nologo -v q || exit 1

nuget=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$nuget/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
rm -f tests/results.xml
export PATH="$PWD/stubs/cmd:$PATH"
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -xml tests/results.xml "$@"
status=$?

if [ -f tests/results.xml ]; then
    # one count of the runner's <assembly> element, 0 when absent
    count() { grep -o '<assembly [^>]*' tests/results.xml | grep -o " $1=\"[0-9]*\"" | grep -o '[0-9]*' || echo 0; }
    passed=$(count passed)
    failed=$(count failed)
    skipped=$(count skipped)
    errors=$(count errors)
    failed=$((failed + errors))
    echo "$passed passed, $failed failed, $skipped skipped"
    [ "$failed" -eq 0 ] && [ "$passed" -gt 0 ] || status=1
else
    echo "0 passed, 1 failed"
    status=1
fi
exit $status
