#!/usr/bin/env bash
# Starts the servers the add-in talks to, on 127.0.0.1 (run as root; the project must be built):
# - SFTP: Debian's OpenSSH, port 2222, user talnoren (password talnoren) chrooted in $TALNOREN_SFTP_ROOT,
#   files going to its folder upload/;
# - the TalnoRen web-service stand-in (stubs/Service), port 8765, with the accounts below; it keeps its
#   sessions in $state.
# "services.sh stop" stops both. The add-in reaches them with TALNOREN_SERVICE_HOST=127.0.0.1.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
state=/tmp/talnoren-services
export TALNOREN_SFTP_ROOT=${TALNOREN_SFTP_ROOT:-/srv/talnoren-sftp}

for pidfile in "$state"/*.pid; do
  [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null || true
  rm -f "$pidfile"
done
[ "${1:-}" = stop ] && exit 0

mkdir -p "$state" /run/sshd "$TALNOREN_SFTP_ROOT/upload"
id talnoren >/dev/null 2>&1 || useradd --no-create-home --shell /usr/sbin/nologin talnoren
echo talnoren:talnoren | chpasswd
chown root:root "$TALNOREN_SFTP_ROOT" && chmod 755 "$TALNOREN_SFTP_ROOT"
chown talnoren "$TALNOREN_SFTP_ROOT/upload"
[ -f "$state/host_key" ] || ssh-keygen -q -t ed25519 -N '' -f "$state/host_key"
cat > "$state/sshd_config" <<EOC
Port 2222
ListenAddress 127.0.0.1
HostKey $state/host_key
PidFile $state/sshd.pid
PasswordAuthentication yes
UsePAM no
Subsystem sftp internal-sftp
Match User talnoren
  ChrootDirectory $TALNOREN_SFTP_ROOT
  ForceCommand internal-sftp
EOC
/usr/sbin/sshd -f "$state/sshd_config" -E "$state/sshd.log"

dotnet "$here/Service/bin/Debug/net10.0/TalnoRenService.dll" --url http://127.0.0.1:8765 --sftp-root "$TALNOREN_SFTP_ROOT" --state "$state" \
  --account "demo@talnoren.test,motdepasse,12,34,Offre Pro,31/12/2027" \
  --account "autre@talnoren.test,secret123,56,78,Offre Découverte,30/06/2027" \
  > "$state/service.log" 2>&1 &
echo $! > "$state/service.pid"
for _ in $(seq 100); do
  if grep -q "stand-in on" "$state/service.log" && (exec 3<>/dev/tcp/127.0.0.1/2222) 2>/dev/null; then
    echo "Services up: web service http://127.0.0.1:8765/ (log $state/service.log), SFTP 127.0.0.1:2222"
    exit 0
  fi
  sleep 0.2
done
echo "Services did not start: see $state/" >&2
exit 1
