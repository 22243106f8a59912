#!/usr/bin/env bash
# Starts on loopback the mail server that messages and cron task reports go through (run as root; idempotent):
#   SMTP postfix   127.0.0.1:2525  takes mail for any address into one mailbox, ~rensarenmail/Maildir
#   POP3 dovecot   127.0.0.1:1111  gives that mailbox back: rensarenmail / rensarenmail-pass
set -euo pipefail
U=rensarenmail P=rensarenmail-pass H=/home/rensarenmail
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

dpkg -s postfix >/dev/null 2>&1 || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postfix >/dev/null; }
id "$U" >/dev/null 2>&1 || useradd -m -d "$H" -s /usr/sbin/nologin "$U"
mkdir -p "$H/Maildir/new" "$H/Maildir/cur" "$H/Maildir/tmp"
chown -R "$U:$U" "$H"

# postfix: loopback only, port 2525 in place of 25, every recipient delivered to the one mailbox
echo "!/^$U@localhost\$/ $U@localhost" > /etc/postfix/rensaren_destinataires
postconf -e "inet_interfaces = loopback-only" "inet_protocols = ipv4" "myhostname = localhost" "mydestination = localhost" \
  "virtual_alias_maps = regexp:/etc/postfix/rensaren_destinataires" "home_mailbox = Maildir/" "alias_maps =" "alias_database =" \
  "relayhost =" "message_size_limit = 20480000"
postconf -MX smtp/inet
postconf -Me "2525/inet=2525 inet n - n - - smtpd"
if postfix status >/dev/null 2>&1; then postfix reload >/dev/null 2>&1; else postfix start >/dev/null 2>&1; fi

# POP3: a dovecot of its own for that mailbox
cat > /etc/dovecot/rensarenmail.passwd <<EOF
$U:{PLAIN}$P:$(id -u "$U"):$(id -g "$U")::$H::
EOF
cat > /etc/dovecot/rensarenmail.conf <<EOF
protocols = pop3
listen = 127.0.0.1
base_dir = /run/dovecot-rensarenmail
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain
mail_location = maildir:~/Maildir
log_path = /var/log/dovecot-rensarenmail.log
passdb {
  driver = passwd-file
  args = /etc/dovecot/rensarenmail.passwd
}
userdb {
  driver = passwd-file
  args = /etc/dovecot/rensarenmail.passwd
}
service pop3-login {
  inet_listener pop3 {
    port = 1111
  }
}
service imap-login {
  inet_listener imap {
    port = 0
  }
}
EOF
listening 1111 || dovecot -c /etc/dovecot/rensarenmail.conf

for port in 2525 1111; do
  for i in $(seq 1 50); do listening $port && break; sleep 0.1; done
  listening $port || { echo "setup-mail: nothing listens on 127.0.0.1:$port" >&2; exit 1; }
done
