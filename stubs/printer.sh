#!/usr/bin/env bash
# Printer stand-in: starts CUPS and adds a cups-pdf queue named PDF as the default printer, so
# that printing, preview, page setup and printer choice have a printer. Needs root and Debian's
# cups and printer-driver-cups-pdf. Each printed page lands as a PDF in $HOME/PDF.
set -e
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.2; done
lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
