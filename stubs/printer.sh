#!/usr/bin/env bash
# Stand-in for a printer: Debian's CUPS with its PDF printer (packages cups and
# printer-driver-cups-pdf). When no default printer is set, it starts cupsd if it is not
# running and makes a PDF printer the default. File > Print then writes a PDF into the PDF
# folder of the user's home (~/PDF, cups-pdf's "Out" setting).
set -eu

if lpstat -d 2>/dev/null | grep -q "^system default destination"; then
	exit 0
fi

pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 50); do
	lpstat -r 2>/dev/null | grep -q "is running" && break
	sleep 0.1
done

lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
