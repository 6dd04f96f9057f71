#!/usr/bin/env bash
# bash run.sh start : builds the add-in and starts it in the stand-in Outlook, with the stand-in
#                     TalnoRen service and SFTP server (commands on standard input; "quit" ends it).
# bash run.sh test  : installs what the machine lacks, builds, starts the services and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -x /usr/sbin/sshd ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth openssh-server openssl >/dev/null
fi
export TALNOREN_SERVICE_HOST=127.0.0.1
case "${1:-}" in
  start)
    dotnet build -nologo -v q -clp:ErrorsOnly stubs/Host
    dotnet build -nologo -v q -clp:ErrorsOnly stubs/Service
    bash stubs/services.sh
    trap 'bash stubs/services.sh stop' EXIT
    xvfb-run -a mono stubs/Host/bin/Debug/net48/OutlookStandIn.exe
    ;;
  test)
    dotnet build -nologo -v q -clp:ErrorsOnly tests
    dotnet build -nologo -v q -clp:ErrorsOnly stubs/Service
    bash stubs/services.sh
    trap 'bash stubs/services.sh stop' EXIT
    xvfb-run -a dotnet test --no-build tests
    ;;
  *) echo "usage: bash run.sh start|test" >&2; exit 2 ;;
esac
