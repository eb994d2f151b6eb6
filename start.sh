#!/usr/bin/env bash
# Builds and starts one program under Mono, on $DISPLAY or else under xvfb-run.
# Run ./test.sh once first: it installs Mono, Xvfb and the fonts.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
run() { if [ -n "${DISPLAY:-}" ]; then mono "$@"; else xvfb-run -a mono "$@"; fi; }
build() { dotnet build "$1" -c Release -nologo -v q >/dev/null; }
case "${1:-}" in
  selsato) build 001_SelsaTo/SelsaTo.csproj; run 001_SelsaTo/bin/Release/SelsaTo.exe ;;
  branovia) build 001_SelsaTo/SelsaTo.csproj; run 001_SelsaTo/bin/Release/BranoVia.exe ;;
  chart-example)
    build examples/HippoChartExample/HippoChartExample.csproj
    shift; run examples/HippoChartExample/bin/Release/HippoChartExample.exe "$@" ;;
  shopserver) build stubs/ShopServer/ShopServer.csproj; exec mono stubs/ShopServer/bin/Release/ShopServer.exe "${@:2}" ;;
  kt-example) build examples/KtPhoneEvents/KtPhoneEvents.csproj; mono examples/KtPhoneEvents/bin/Release/KtPhoneEvents.exe "${@:2}" ;;
  *) echo "usage: $0 <program>" >&2; exit 2 ;;
esac
