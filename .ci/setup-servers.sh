#!/usr/bin/env bash
# Starts on loopback the servers that the 017_NetworkLayer tests use (run as root; idempotent):
#   FTP  vsftpd          127.0.0.1:2121   SFTP sshd  127.0.0.1:2222   POP3 dovecot  127.0.0.1:1110
# One test account for all three: vnwtest / vnwtest-pass (FTP root ~/ftp, mailbox ~/Maildir).
set -euo pipefail
U=vnwtest P=vnwtest-pass H=/home/vnwtest
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

# VNWNetworks.GetNetworks reads the local networks from /sbin/ifconfig on Linux
[ -x /sbin/ifconfig ] || { apt-get update -qq; DEBIAN_FRONTEND=noninteractive apt-get install -y -qq net-tools >/dev/null; }

id "$U" >/dev/null 2>&1 || useradd -m -d "$H" -s /bin/bash "$U"
echo "$U:$P" | chpasswd
mkdir -p "$H/ftp" "$H/Maildir/new" "$H/Maildir/cur" "$H/Maildir/tmp"
chown -R "$U:$U" "$H"

# FTP (passive ports 30000-30100)
cat > /etc/vsftpd-vnwtest.conf <<EOF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=2121
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
local_root=$H/ftp
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=30000
pasv_max_port=30100
connect_from_port_20=NO
pam_service_name=vsftpd
secure_chroot_dir=/var/run/vsftpd/empty
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
EOF
mkdir -p /var/run/vsftpd/empty
listening 2121 || vsftpd /etc/vsftpd-vnwtest.conf

# SFTP: a second sshd, password login, internal sftp
ssh-keygen -A >/dev/null
mkdir -p /run/sshd
cat > /etc/ssh/sshd_vnwtest_config <<EOF
Port 2222
ListenAddress 127.0.0.1
HostKey /etc/ssh/ssh_host_ed25519_key
HostKey /etc/ssh/ssh_host_rsa_key
PasswordAuthentication yes
KbdInteractiveAuthentication no
UsePAM no
Subsystem sftp internal-sftp
PidFile /run/sshd_vnwtest.pid
EOF
listening 2222 || /usr/sbin/sshd -f /etc/ssh/sshd_vnwtest_config

# POP3: dovecot with its own configuration, plaintext login allowed on loopback
cat > /etc/dovecot/vnwtest.passwd <<EOF
$U:{PLAIN}$P:$(id -u "$U"):$(id -g "$U")::$H::
EOF
cat > /etc/dovecot/vnwtest.conf <<EOF
protocols = pop3
listen = 127.0.0.1
base_dir = /run/dovecot-vnwtest
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain
mail_location = maildir:~/Maildir
log_path = /var/log/dovecot-vnwtest.log
passdb {
  driver = passwd-file
  args = /etc/dovecot/vnwtest.passwd
}
userdb {
  driver = passwd-file
  args = /etc/dovecot/vnwtest.passwd
}
service pop3-login {
  inet_listener pop3 {
    port = 1110
  }
}
service imap-login {
  inet_listener imap {
    port = 0
  }
}
EOF
listening 1110 || dovecot -c /etc/dovecot/vnwtest.conf

for port in 2121 2222 1110; do
  for i in $(seq 1 50); do listening $port && break; sleep 0.1; done
  listening $port || { echo "setup-servers: nothing listens on 127.0.0.1:$port" >&2; exit 1; }
done
