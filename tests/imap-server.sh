#!/bin/bash
# Starts Dovecot (Debian's dovecot-imapd) on 127.0.0.1:993 for the account upload, with its own
# configuration in a temporary folder: a self-signed certificate, which Mono's store of this user
# trusts, one user (tester / secret) in a passwd-file, maildir storage. A Dovecot that an earlier run
# of this script left is stopped first, as Mono's store may not trust its certificate. Does nothing
# when something else listens on that port.
set -e
for pidfile in /tmp/imap-server.*/run/master.pid; do
	pid=$(cat "$pidfile" 2>/dev/null) || continue
	[ "$(cat /proc/$pid/comm 2>/dev/null)" = dovecot ] && kill "$pid" || true
done
for i in $(seq 50); do
	(exec 3<>/dev/tcp/127.0.0.1/993) 2>/dev/null || break
	sleep 0.2
done
if (exec 3<>/dev/tcp/127.0.0.1/993) 2>/dev/null; then exit 0; fi
dir=$(mktemp -d /tmp/imap-server.XXXXXX)
chmod 755 "$dir"
mkdir -p "$dir/run" "$dir/home/tester"
chown nobody:nogroup "$dir/home/tester"
# Each certificate has a subject of its own: cert-sync --user, replacing an earlier one of the same
# subject, leaves Mono's newer store empty.
openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=localhost/OU=${dir##*/}" \
	-keyout "$dir/key.pem" -out "$dir/cert.pem" 2>/dev/null
cert-sync --user "$dir/cert.pem" >/dev/null
echo "tester:{PLAIN}secret:$(id -u nobody):$(id -g nobody)::$dir/home/tester" > "$dir/passwd"
cat > "$dir/dovecot.conf" <<CONF
base_dir = $dir/run
log_path = $dir/dovecot.log
protocols = imap
listen = 127.0.0.1
ssl = required
ssl_cert = <$dir/cert.pem
ssl_key = <$dir/key.pem
ssl_dh = </usr/share/dovecot/dh.pem
first_valid_uid = $(id -u nobody)
mail_location = maildir:~/Maildir
passdb {
  driver = passwd-file
  args = $dir/passwd
}
userdb {
  driver = passwd-file
  args = $dir/passwd
}
service imap-login {
  inet_listener imap {
    port = 0
  }
  inet_listener imaps {
    port = 993
  }
}
CONF
dovecot -c "$dir/dovecot.conf"
for i in $(seq 50); do
	(exec 3<>/dev/tcp/127.0.0.1/993) 2>/dev/null && exit 0
	sleep 0.2
done
cat "$dir/dovecot.log" >&2
exit 1
