#!/bin/sh
# Stand-in for the PDF viewer (Acrobat Reader) that the installer stand-in registers under the key
# PDFShow reads: turns the program's backslash path into this machine's and hands the document to
# the desktop's viewer (xdg-open; a viewer such as mupdf shows it).
exec xdg-open "$(printf '%s' "$1" | tr '\\' '/')"
