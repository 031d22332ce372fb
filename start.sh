#!/usr/bin/env bash
# Starts the program as its users start it: installs its data into the data folder (as the
# installer does, never overwriting a database that is there), starts the analyzer stand-in behind
# the serial port /dev/ttyUSB9, and opens the program (under Xvfb when there is no display).
# ANALYZER_PORT and ANALYZER_DATA choose the stand-in's port and memory; BT_ANALYZERS names
# Bluetooth stand-ins (see README.md).
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${ANALYZER_PORT:-5025}
dotnet build "$here/src/BatteryAnalyzerSW.csproj" -v q -nologo
dotnet build "$here/stubs/Analyzer/Analyzer.csproj" -v q -nologo
bin=$here/src/bin/Debug/net48

data=/usr/share/BatteryAnalyzer
mkdir -p "$data"
[ -f "$data/rec.sqlite" ] || sqlite3 "$data/rec.sqlite" < "$bin/rec.sql"
cp "$bin"/CheckReport_*.rdlc "$data/"

trap 'kill $(jobs -p) 2>/dev/null; pkill -f link=/dev/ttyUSB9' EXIT
mono "$here/stubs/Analyzer/bin/Debug/net48/Analyzer.exe" "$port" "${ANALYZER_DATA:-$here/stubs/Analyzer/sample.dat}" > /tmp/analyzer.log &
gcc -shared -fPIC -O2 -o "$bin/ptyshim.so" "$here/stubs/SerialPort/ptyshim.c" -ldl
(while true; do socat pty,raw,echo=0,link=/dev/ttyUSB9 "tcp:127.0.0.1:$port,retry=20"; sleep 0.2; done) &
sleep 1

cd "$bin"
export MONO_IOMAP=all LD_PRELOAD=$bin/ptyshim.so
if [ -n "$DISPLAY" ]; then
  mono BatteryAnalyzerSW.exe
else
  xvfb-run -a -s "-screen 0 1280x800x24" mono BatteryAnalyzerSW.exe
fi
