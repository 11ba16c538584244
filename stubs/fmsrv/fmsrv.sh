#!/usr/bin/env bash
# Stand-in for the messaging server on this machine (service "fmsrv"): fmsrv.sh start|stop|status.
# start makes a certificate for FMSRV_HOST (default localhost) signed by a CA of its own and trusts
# that CA on this machine (update-ca-certificates) and in Mono's store (cert-sync), writes the data
# folder with a connector file (connectorconfiguration.cfg: one BCS connector for the Exchange
# server FMSRV_MSX, default EXSRV1, run by FMSRV_HOST) and the registry value FFUMS_APPDATA that
# names it (HKLM\Software\Ferrari\Fmsrv in Mono's registry, MONO_REGISTRY_PATH), and runs fmsrv.py
# on 127.0.0.1:FMSRV_PORT (3216) with "fmsrv.pid" in FMSRV_DIR (default /var/tmp/officemaster-fmsrv),
# which the System.ServiceProcess stand-in reads. It also gives the servers MS1 and MS2 their share
# FFACCESS (DIR/UDR \\MS1\FFACCESS\ in the seed): Mono's MONO_IOMAP=all opens that as /MS1/FFACCESS,
# so /MS1 and /MS2 link to folders in FMSRV_DIR with a sample file in Cover, Sign and Letter.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dir="${FMSRV_DIR:-/var/tmp/officemaster-fmsrv}"
host="${FMSRV_HOST:-localhost}"
pidfile="$dir/fmsrv.pid"
running() { [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; }

case "${1:-}" in
start)
    mkdir -p "$dir/appdata/fmsrv/data/exchange"
    if [ ! -f "$dir/fmsrv.crt" ]; then
        openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=OfficeMaster fmsrv stand-in CA" \
            -keyout "$dir/ca.key" -out "$dir/ca.crt" 2>/dev/null
        openssl req -newkey rsa:2048 -nodes -subj "/CN=$host" -keyout "$dir/fmsrv.key" -out "$dir/fmsrv.csr" 2>/dev/null
        printf 'subjectAltName=DNS:%s,DNS:localhost,IP:127.0.0.1\nextendedKeyUsage=serverAuth\n' "$host" > "$dir/fmsrv.ext"
        openssl x509 -req -in "$dir/fmsrv.csr" -CA "$dir/ca.crt" -CAkey "$dir/ca.key" -CAcreateserial -days 3650 \
            -extfile "$dir/fmsrv.ext" -out "$dir/fmsrv.crt" 2>/dev/null
    fi
    if ! cmp -s "$dir/ca.crt" /usr/local/share/ca-certificates/officemaster-fmsrv.crt; then
        cp "$dir/ca.crt" /usr/local/share/ca-certificates/officemaster-fmsrv.crt
        update-ca-certificates >/dev/null 2>&1
        cert-sync /etc/ssl/certs/ca-certificates.crt >/dev/null
    fi
    cfg="$dir/appdata/fmsrv/data/exchange/connectorconfiguration.cfg"
    if [ ! -f "$cfg" ]; then
        conn="Connector for BCS ($host)"
        printf '[%s]\r\nType=Gatewaynode\r\nConn=%s\r\nGatewaynodeData=MSX=%s##LOC=%s##ESL=1##ECT=1##USM=1\r\nAssociatedBasenodeFile=\r\nAssociatedADSPort=0\r\nAssociatedLocalADS=0\r\nAssociatedBasenodeADS=0\r\n' \
            "$conn" "$conn" "${FMSRV_MSX:-EXSRV1}" "$host" > "$cfg"
    fi
    pcx() { printf '\n\5\1\1\0\0\0\0\7\0\0\0H\0H\0\0\0\0\377\377\377'; head -c 42 /dev/zero; printf '\0\1\2\0\1\0'; head -c 60 /dev/zero; }
    for ms in MS1 MS2; do
        share="$dir/$ms/FFACCESS"
        mkdir -p "$share/Cover" "$share/Sign" "$share/Letter"
        printf '<html><body>Sample cover page</body></html>\r\n' > "$share/Cover/sample.htl"
        printf '{\\rtf1 Sample cover page\\par}\r\n' > "$share/Cover/sample.rtf"
        printf '{\\rtf1 Sample signature\\par}\r\n' > "$share/Sign/sample.rtf"
        pcx > "$share/Letter/sample.pcx"
        { printf '\261h\336:\14\0\0\0\0\0\0\0'; pcx; } > "$share/Letter/sample.dcx"
        ln -sfn "$dir/$ms" "/$ms"
    done
    key="${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/ferrari/fmsrv"
    mkdir -p "$key"
    printf '<values>\n<value name="FFUMS_APPDATA"\ntype="string">%s/</value>\n</values>\n' "$dir/appdata" > "$key/values.xml"
    if ! running; then
        nohup python3 "$here/fmsrv.py" >"$dir/fmsrv.log" 2>&1 &
        echo $! > "$pidfile"
        for _ in $(seq 50); do (echo > /dev/tcp/127.0.0.1/"${FMSRV_PORT:-3216}") 2>/dev/null && break; sleep 0.1; done
    fi
    echo "fmsrv stand-in running on https://$host:${FMSRV_PORT:-3216}/ (data: $dir/appdata/)" ;;
stop)
    if running; then kill "$(cat "$pidfile")"; fi
    rm -f "$pidfile" ;;
status)
    if running; then echo running; else echo stopped; exit 1; fi ;;
*)
    echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
