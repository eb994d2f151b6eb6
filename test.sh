#!/usr/bin/env bash
# Installs what is missing, builds the solution and runs every test under Mono; fails when any fails.
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb xauth)
fc-list 2>/dev/null | grep -qi nanum || need+=(fonts-nanum)
if [ ${#need[@]} -gt 0 ]; then
  sudo=""; [ "$(id -u)" = 0 ] || sudo=sudo
  $sudo apt-get update -qq
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq "${need[@]}" >/dev/null
fi
# Mono's file dialogs start in the desktop folder and fail where it is missing.
mkdir -p "$HOME/Desktop"
dotnet build SelsaTo.slnx -c Release -nologo -v q
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
# Sounds play on the stand-in null device (stubs/asound.conf): the tests need none.
export ALSA_CONFIG_PATH="$PWD/stubs/asound.conf"
xvfb-run -a mono "$runner" tests/bin/Release/Tests.dll -parallel none
