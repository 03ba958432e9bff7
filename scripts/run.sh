#!/usr/bin/env bash
# Starts one program: scripts/run.sh Zaplati|DBZaplatiCreate|Platejni|AppServiceUpdate [arguments]
# It builds the program, starts the SQL Server stand-in first when it is not running, and uses the
# current X display (or starts Xvfb when there is none).
source "$(dirname "$0")/env.sh"
prog="${1:?usage: scripts/run.sh Zaplati|DBZaplatiCreate|Platejni|AppServiceUpdate [arguments]}"; shift
case "$prog" in
  Zaplati) proj=013_Zaplati/Zaplati.csproj ;;
  DBZaplatiCreate) proj=003_DBZaplatiCreate/DBZaplatiCreate.csproj ;;
  Platejni) proj=007_Platejni/Platejni.csproj ;;
  AppServiceUpdate) proj=001_AppServiceUpdate/AppServiceUpdate.csproj ;;
  *) echo "unknown program $prog"; exit 2 ;;
esac
need_packages
cd "$ROOT"
[ -f "$proj" ] || { echo "$prog does not build yet ($proj is missing)"; exit 1; }
dotnet build -nologo -v q "$proj"
start_xvfb
[ "$prog" = Platejni ] || start_sqlserver
exe=$(ls "$(dirname "$proj")"/bin/Debug/net48/"$prog".exe)
mono "$exe" "$@"
