#!/bin/sh
# Stands in for the help viewer that MONO_HELP_VIEWER names, for the Help > Contents test: it
# writes the path it is asked to open into helpviewer.txt beside itself.
printf '%s' "$1" > "$(dirname "$0")/helpviewer.txt"
