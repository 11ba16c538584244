#!/usr/bin/env bash
# Stand-in printer for AdvPrinterBrowser (winspool.c answers for the printers CUPS lists): starts
# CUPS if it is not running and adds the queue "OfficeMasterPrinter" on a file device, with the
# sample DeskJet driver's trays and media types.
set -euo pipefail
if ! grep -q '^FileDevice Yes' /etc/cups/cups-files.conf; then
  echo 'FileDevice Yes' >> /etc/cups/cups-files.conf
  pkill -x cupsd && sleep 1 || true  # a cupsd that the package started reads the setting again
fi
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -e 2>/dev/null | grep -qx OfficeMasterPrinter ||
  lpadmin -p OfficeMasterPrinter -E -v file:///var/tmp/officemaster-printer.out -m drv:///sample.drv/deskjet.ppd -D "OfficeMaster stand-in printer" 2>/dev/null
