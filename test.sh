#!/usr/bin/env bash
# Builds everything and runs all tests under Mono and Xvfb.
set -e
here=$(cd "$(dirname "$0")" && pwd)
dotnet build "$here/tests/BatteryAnalyzerSW.Tests/BatteryAnalyzerSW.Tests.csproj" -v q -nologo
bin=$here/tests/BatteryAnalyzerSW.Tests/bin/Debug/net48
gcc -shared -fPIC -O2 -o "$bin/ptyshim.so" "$here/stubs/SerialPort/ptyshim.c" -ldl
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
cd "$bin"
set +e
MONO_IOMAP=all LD_PRELOAD=$bin/ptyshim.so xvfb-run -a -s "-screen 0 1280x800x24" \
  mono "$runner" BatteryAnalyzerSW.Tests.dll -noshadow -xml results.xml "$@"
status=$?
python3 - <<'PY'
import xml.etree.ElementTree as et
a = et.parse('results.xml').getroot().find('assembly')
print(f"{a.get('passed')} passed, {a.get('failed')} failed, {a.get('skipped')} skipped")
PY
exit $status
