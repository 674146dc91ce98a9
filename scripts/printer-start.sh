#!/usr/bin/env bash
# Starts CUPS and adds the virtual PDF printer `PDF` (it writes each job to ~/PDF/*.pdf), when CUPS
# and cups-pdf are installed.
set -euo pipefail
command -v cupsd >/dev/null 2>&1 || exit 0
pgrep -x cupsd >/dev/null || cupsd
for _ in $(seq 1 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
