#!/usr/bin/env bash
# Starts the program as a user would: builds it, runs the installer stand-in (first start only
# sets anything up), then runs the program under Mono. KITLOG_HOME picks the home folder.
set -e
cd "$(dirname "$0")/.."
dotnet build -nologo -v q brabefen.csproj -o build/app
dotnet build -nologo -v q stubs/Installer/Installer.csproj -o build/installer
mono build/installer/Installer.exe "${KITLOG_HOME:-$HOME/KitLog}" src
MONO_IOMAP=all mono build/app/brabefen.exe
