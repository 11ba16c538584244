#!/usr/bin/env bash
# Stand-in for the customer's Active Directory (and the Exchange schema/config in it):
# a Samba AD DC provisioned into a folder of its own, listening on loopback only.
# Usage: samba-ad.sh provision|start|stop|status|seed|info
# Needs (Debian): samba samba-ad-dc winbind ldap-utils  (installs nothing itself)
set -euo pipefail

HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
AD_DIR="${AD_DIR:-/var/tmp/officemaster-ad}"
AD_REALM="${AD_REALM:-OFFICEMASTER.TEST}"
AD_DOMAIN="${AD_DOMAIN:-OFFICEMASTER}"
AD_HOST="${AD_HOST:-DC1}"
AD_ADMIN_PASSWORD="${AD_ADMIN_PASSWORD:-OfficeMaster-Adm1n}"
AD_USER_PASSWORD="${AD_USER_PASSWORD:-OfficeMaster-Us3r}"
AD_SERVER="${AD_SERVER:-127.0.0.1}"

CONF="$AD_DIR/etc/smb.conf"
PIDFILE="$AD_DIR/run/samba.pid"
AD_REALM_LC="$(echo "$AD_REALM" | tr '[:upper:]' '[:lower:]')"
BASE_DN="DC=$(echo "$AD_REALM_LC" | sed 's/\./,DC=/g')"
CONFIG_DN="CN=Configuration,$BASE_DN"
ADMIN_UPN="Administrator@$AD_REALM_LC"

die() { echo "samba-ad: $*" >&2; exit 1; }

is_running() {
    [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null
}

ldap_up() {
    ldapsearch -x -H "ldap://$AD_SERVER" -s base -b "" defaultNamingContext >/dev/null 2>&1
}

# ldapmodify over LDAPS as Administrator (passwords may only be set over an encrypted link)
lmod() {
    LDAPTLS_REQCERT=never ldapmodify -H "ldaps://$AD_SERVER" -x -D "$ADMIN_UPN" -w "$AD_ADMIN_PASSWORD" "$@"
}

provision() {
    if [ -f "$AD_DIR/.provisioned" ]; then echo "already provisioned in $AD_DIR"; return 0; fi
    if [ -d "$AD_DIR" ] && [ -n "$(ls -A "$AD_DIR")" ]; then
        # only clear what an earlier, unfinished provision left behind
        [ -e "$AD_DIR/private" ] || [ -e "$AD_DIR/etc" ] || die "$AD_DIR is not empty and not ours"
        rm -rf "${AD_DIR:?}"
    fi
    command -v samba-tool >/dev/null || die "samba-tool not found (apt-get install samba samba-ad-dc winbind)"
    mkdir -p "$AD_DIR/run" "$AD_DIR/log"
    samba-tool domain provision \
        --targetdir="$AD_DIR" \
        --realm="$AD_REALM" --domain="$AD_DOMAIN" --host-name="$AD_HOST" \
        --adminpass="$AD_ADMIN_PASSWORD" \
        --server-role=dc --dns-backend=NONE \
        --host-ip=127.0.0.1 \
        >"$AD_DIR/log/provision.log" 2>&1 || { tail -20 "$AD_DIR/log/provision.log"; die "provision failed"; }
    write_conf
    touch "$AD_DIR/.provisioned"
    echo "provisioned $AD_REALM ($AD_DOMAIN) in $AD_DIR"
}

# our own smb.conf (replaces the one provision wrote); never /etc/samba
write_conf() {
    local d="$AD_DIR"
    cat >"$CONF" <<EOF
# Samba AD DC stand-in for the project's Active Directory; loopback only.
[global]
	netbios name = $AD_HOST
	workgroup = $AD_DOMAIN
	realm = $AD_REALM
	server role = active directory domain controller
	interfaces = lo
	bind interfaces only = yes
	disable netbios = yes
	server services = rpc, ldap, cldap, kdc, winbindd
	ldap server require strong auth = no
	dsdb:schema update allowed = true
	tls enabled = yes
	private dir = $d/private
	lock directory = $d
	state directory = $d/state
	cache directory = $d/cache
	binddns dir = $d/bind-dns
	pid directory = $d/run
	winbindd socket directory = $d/run/winbindd
	ntp signd socket directory = $d/run/ntp_signd
	log file = $d/log/samba.log
	logging = file
	max log size = 1000

[sysvol]
	path = $d/state/sysvol
	read only = No

[netlogon]
	path = $d/state/sysvol/$AD_REALM_LC/scripts
	read only = No
EOF
}

start() {
    [ -f "$AD_DIR/.provisioned" ] || provision
    if is_running; then echo "already running (pid $(cat "$PIDFILE"))"; else
        samba -s "$CONF" -D || die "samba failed to start, see $AD_DIR/log"
        for _ in $(seq 1 60); do ldap_up && break; sleep 1; done
        ldap_up || die "LDAP did not answer on $AD_SERVER:389, see $AD_DIR/log"
        # LDAPS needs the self-signed certificate, generated on first start
        for _ in $(seq 1 30); do
            LDAPTLS_REQCERT=never ldapsearch -x -H "ldaps://$AD_SERVER" -s base -b "" dn >/dev/null 2>&1 && break
            sleep 1
        done
    fi
    [ -f "$AD_DIR/.seeded" ] || seed
    info
}

stop() {
    if ! is_running; then echo "not running"; return 0; fi
    local pid; pid="$(cat "$PIDFILE")"
    kill "$pid"
    for _ in $(seq 1 30); do kill -0 "$pid" 2>/dev/null || break; sleep 1; done
    kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
    rm -f "$PIDFILE"
    echo "stopped"
}

status() {
    if is_running && ldap_up; then echo "running (pid $(cat "$PIDFILE")), LDAP answers on $AD_SERVER"; return 0; fi
    if is_running; then echo "running (pid $(cat "$PIDFILE")), LDAP not answering"; return 1; fi
    echo "stopped"; return 3
}

# fill a template: placeholders @BASE_DN@ @CONFIG_DN@ @REALM@ @DOMAIN@ @HOST@ @USERPWD@ @FMSRV_HOST@ (the messaging-server stand-in)
fill() {
    local pwd64; pwd64="$(printf '"%s"' "$AD_USER_PASSWORD" | iconv -t UTF-16LE | base64 -w0)"
    sed -e "s/@BASE_DN@/$BASE_DN/g" -e "s/@CONFIG_DN@/$CONFIG_DN/g" \
        -e "s/@REALM@/$AD_REALM_LC/g" -e "s/@DOMAIN@/$AD_DOMAIN/g" -e "s/@HOST@/$AD_HOST/g" -e "s/@FMSRV_HOST@/${FMSRV_HOST:-localhost}/g" \
        -e "s|@USERPWD@|$pwd64|g" "$1"
}

# apply an LDIF; entries that already exist are skipped (-c, result 68 tolerated)
apply() {
    local out rc=0
    out="$(fill "$1" | lmod -c 2>&1)" || rc=$?
    if [ $rc -ne 0 ] && [ $rc -ne 68 ] && [ $rc -ne 20 ]; then echo "$out" >&2; die "applying $(basename "$1") failed ($rc)"; fi
    if echo "$out" | grep -q "ldap_.*: " && echo "$out" | grep -v -e "Already exists" -e "Type or value exists" -e "ldap_modify: Success" | grep -q "ldap_"; then
        echo "$out" >&2; die "applying $(basename "$1") had errors"
    fi
}

seed() {
    is_running || die "not running"
    if [ ! -f "$AD_DIR/.schema" ]; then
        apply "$HERE/exchange-schema.ldif"
        touch "$AD_DIR/.schema"
        echo "Exchange schema added"
    fi
    apply "$HERE/seed.ldif"
    touch "$AD_DIR/.seeded"
    echo "seed data applied"
}

info() {
    cat <<EOF
Samba AD DC ($AD_REALM / $AD_DOMAIN, host $AD_HOST) in $AD_DIR
  LDAP  ldap://$AD_SERVER:389   LDAPS ldaps://$AD_SERVER:636   GC ldap://$AD_SERVER:3268
  base  $BASE_DN
  config $CONFIG_DN
  bind  $ADMIN_UPN / \$AD_ADMIN_PASSWORD  (or $AD_DOMAIN\\Administrator); seeded users: <name>@$AD_REALM_LC / \$AD_USER_PASSWORD
  e.g.  ldapsearch -x -H ldap://$AD_SERVER -D $ADMIN_UPN -w '$AD_ADMIN_PASSWORD' -b '$BASE_DN'
EOF
}

case "${1:-}" in
    provision) provision ;;
    start) start ;;
    stop) stop ;;
    restart) stop; start ;;
    status) status ;;
    seed) seed ;;
    info) info ;;
    *) echo "usage: $0 provision|start|stop|restart|status|seed|info" >&2; exit 2 ;;
esac
