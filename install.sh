#!/usr/bin/env bash
# Installs what a new Debian machine lacks to build and run this project: Mono (runtime, the framework
# assemblies and facades that net48 programs and tests load, Windows Forms among them), Xvfb for windows and
# the DejaVu fonts (the font picker's test reads DejaVuSerif.ttf).
# Does nothing when all is there. The .NET SDK is expected on PATH.
set -euo pipefail
pkgs="mono-runtime mono-devel libmono-system-windows-forms4.0-cil libmono-system-data4.0-cil
 libmono-system-xml-linq4.0-cil libmono-system-runtime-serialization4.0-cil libmono-system-componentmodel-dataannotations4.0-cil
 libmono-system-net-http4.0-cil libmono-microsoft-csharp4.0-cil libmono-system-configuration4.0-cil
 libmono-system-numerics4.0-cil libmono-system-io-compression4.0-cil libmono-system-runtime4.0-cil
 libmono-system-core4.0-cil libmono-system-web4.0-cil libsqlite3-0 xvfb xauth fonts-dejavu-core"
missing=""
for p in $pkgs; do
  dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "install ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
  SUDO=""; [ "$(id -u)" -eq 0 ] || SUDO="sudo"
  $SUDO apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $missing
fi
