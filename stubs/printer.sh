#!/usr/bin/env bash
# Printer stand-in: starts CUPS and adds a cups-pdf queue named PDF as the default printer, so
# that printing, preview, page setup and printer choice have a printer, and a second queue,
# Labels, so that File > Select Printer has a choice. Needs root and Debian's cups and
# printer-driver-cups-pdf. Each printed page lands as a PDF in $HOME/PDF.
set -e
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.2; done
for queue in PDF Labels; do
	lpadmin -p $queue -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
done
lpadmin -d PDF
