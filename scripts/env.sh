#!/usr/bin/env bash
# Shared by scripts/test.sh and scripts/run.sh: installs what a new machine lacks, starts Xvfb and
# the SQL Server stand-in when they are not running, and stops on exit what it started.
set -euo pipefail
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
export MONO_IOMAP=all
export ZAPLATI_SQL_PORT="${ZAPLATI_SQL_PORT:-1433}"
export ZAPLATI_SA_PASSWORD="${ZAPLATI_SA_PASSWORD:-Zaplati2026}"
export ZAPLATI_SQL_DATA="${ZAPLATI_SQL_DATA:-$ROOT/.sqldata}"
STARTED_PIDS=()

stop_started() {
  for p in "${STARTED_PIDS[@]:-}"; do [ -n "$p" ] && kill "$p" 2>/dev/null || true; done
}
trap stop_started EXIT

need_packages() {
  local missing=()
  command -v mono >/dev/null || missing+=(mono-complete)
  [ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || missing+=(libgdiplus)
  command -v Xvfb >/dev/null || missing+=(xvfb)
  command -v gcc >/dev/null || missing+=(gcc)
  [ -x /usr/sbin/cupsd ] || missing+=(cups-daemon)
  if [ ${#missing[@]} -gt 0 ]; then
    echo "installing ${missing[*]}"
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
  fi
}

start_xvfb() {
  if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:${ZAPLATI_DISPLAY:-77}
    if [ ! -e /tmp/.X11-unix/X${DISPLAY#:} ]; then
      Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 &
      STARTED_PIDS+=($!)
      sleep 1
    fi
  fi
}

start_sqlserver() {
  local proj="$ROOT/stubs/SqlServer/SqlServer.csproj"
  [ -f "$proj" ] || return 0
  if (exec 3<>/dev/tcp/127.0.0.1/"$ZAPLATI_SQL_PORT") 2>/dev/null; then return 0; fi
  mkdir -p "$ZAPLATI_SQL_DATA"
  dotnet build -nologo -v q "$proj" >/dev/null
  local log="$ZAPLATI_SQL_DATA/server.log"
  dotnet "$ROOT/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" --port "$ZAPLATI_SQL_PORT" --data "$ZAPLATI_SQL_DATA" \
    --sa-password "$ZAPLATI_SA_PASSWORD" >"$log" 2>&1 &
  STARTED_PIDS+=($!)
  for _ in $(seq 1 100); do
    grep -q "ready" "$log" 2>/dev/null && return 0
    sleep 0.2
  done
  echo "SQL Server stand-in did not start:"; cat "$log"; return 1
}
