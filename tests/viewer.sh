#!/bin/sh
# The PDF viewer the menu tests register: notes the document it is asked to open.
printf '%s\n' "$1" >> "$VIEWER_LOG"
