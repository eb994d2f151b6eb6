#!/usr/bin/env bash
# Builds and starts one program under Mono, on $DISPLAY or else under xvfb-run.
# Run ./test.sh once first: it installs Mono, Xvfb and the fonts.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# Without a sound card, sounds play on the stand-in null device (stubs/asound.conf).
[ -e /dev/snd/controlC0 ] || export ALSA_CONFIG_PATH="$PWD/stubs/asound.conf"
# Mono's file dialogs start in the desktop folder and fail where it is missing.
mkdir -p "$HOME/Desktop"
run() { if [ -n "${DISPLAY:-}" ]; then mono "$@"; else xvfb-run -a mono "$@"; fi; }
build() { dotnet build "$1" -c Release -nologo -v q >/dev/null; }
case "${1:-}" in
  branovia) build 001_SelsaTo/SelsaTo.csproj; run 001_SelsaTo/bin/Release/BranoVia.exe ;;
  selsato)
    # The stand-in servers first (call.ini points SelsaTo at 127.0.0.1), stopped when SelsaTo exits.
    build stubs/ShopServer/ShopServer.csproj; build 001_SelsaTo/SelsaTo.csproj
    answers() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
    for port in 8080 9003 5000; do
      if answers $port; then echo "port $port is in use: stop what listens there first" >&2; exit 1; fi
    done
    mono stubs/ShopServer/bin/Release/ShopServer.exe & server=$!
    trap 'kill $server 2>/dev/null' EXIT
    for port in 8080 9003 5000; do
      until answers $port; do
        kill -0 $server 2>/dev/null || { echo "ShopServer did not start" >&2; exit 1; }
        sleep 0.2
      done
    done
    run 001_SelsaTo/bin/Release/SelsaTo.exe ;;
  chart-example)
    build examples/HippoChartExample/HippoChartExample.csproj
    shift; run examples/HippoChartExample/bin/Release/HippoChartExample.exe "$@" ;;
  shopserver) build stubs/ShopServer/ShopServer.csproj; exec mono stubs/ShopServer/bin/Release/ShopServer.exe "${@:2}" ;;
  kt-example) build examples/KtPhoneEvents/KtPhoneEvents.csproj; mono examples/KtPhoneEvents/bin/Release/KtPhoneEvents.exe "${@:2}" ;;
  *) echo "usage: $0 <program>" >&2; exit 2 ;;
esac
