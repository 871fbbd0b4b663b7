#!/usr/bin/env bash
# Starts MariaDB if needed (database $CHECKUP_DB, default checkup), loads db/, builds, runs the tests; the last line is "N passed, N failed".
cd "$(dirname "$0")/.." || exit 1
export MONO_IOMAP=all
bash db/server.sh && bash db/load.sh || exit 1
mkdir -p /tmp/checkup-ftp; (: </dev/tcp/127.0.0.1/18021) 2>/dev/null || /usr/sbin/vsftpd tests/vsftpd.conf || exit 1
dotnet build CheckUp.sln -nologo -v q 2>&1 | grep -E " error |rror\(s\)" ; [ "${PIPESTATUS[0]}" = 0 ] || exit 1
db=${CHECKUP_DB:-checkup}
sed -i "s/Database=[A-Za-z0-9_]*/Database=$db/" tests/CheckUpBF.Tests/bin/Debug/net48/CheckUpBF.Tests.dll.config
out=/tmp/$db-xunit.xml
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe \
  tests/CheckUpBF.Tests/bin/Debug/net48/CheckUpBF.Tests.dll -parallel none -xml $out "$@"
p=$(grep -o 'passed="[0-9]*"' $out | head -1 | tr -dc 0-9); f=$(grep -o 'failed="[0-9]*"' $out | head -1 | tr -dc 0-9)
echo "${p:-0} passed, ${f:-0} failed"
[ "${f:-1}" = 0 ] && [ "${p:-0}" -gt 0 ]
