#!/bin/sh
# Stand-in for wkhtmltopdf.exe, the HTML-to-PDF converter that the report wizard starts from its
# folder "report wizard\wkhtmltopdf\" (ReportWizard.csproj copies this file there): hands the
# wizard's two arguments, the HTML report and the PDF to write, on to Debian's wkhtmltopdf, each
# path with this system's separator.
exec wkhtmltopdf "$(printf '%s' "$1" | tr '\\' /)" "$(printf '%s' "$2" | tr '\\' /)"
