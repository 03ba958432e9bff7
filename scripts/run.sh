#!/usr/bin/env bash
# Starts one program: scripts/run.sh Zaplati|DBZaplatiCreate|Platejni|AppServiceUpdate|EnumSqlServers [arguments]
# It builds the program, starts the SQL Server stand-in first when it is not running, and uses the
# current X display (or starts Xvfb when there is none).
source "$(dirname "$0")/env.sh"
prog="${1:?usage: scripts/run.sh Zaplati|DBZaplatiCreate|Platejni|AppServiceUpdate|EnumSqlServers [arguments]}"; shift
case "$prog" in
  Zaplati) proj=Zaplati/Zaplati.csproj ;;
  # run from Zaplati's folder, where Zaplati reads the conn.ini that DBZaplatiCreate writes
  DBZaplatiCreate) proj=Zaplati/Zaplati.csproj ;;
  Platejni) proj=Platejni/Platejni.csproj ;;
  AppServiceUpdate) proj=AppServiceUpdate/AppServiceUpdate.csproj ;;
  EnumSqlServers) proj=EnumSqlServers/EnumSqlServers.csproj ;;
  *) echo "unknown program $prog"; exit 2 ;;
esac
need_packages
cd "$ROOT"
[ -f "$proj" ] || { echo "$prog does not build yet ($proj is missing)"; exit 1; }
dotnet build -nologo -v q "$proj"
start_xvfb
[ "$prog" = Platejni ] || start_sqlserver
# the programs read their templates and settings from their own folder
cd "$(dirname "$proj")/bin/Debug/net48"
mono "$prog.exe" "$@"
