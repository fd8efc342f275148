#!/usr/bin/env bash
# 보드 stand-in(stubs/Device)을 socat pty 쌍의 한쪽에 띄우고, 다른 쪽에 붙을 프로그램을 시작한다.
set -eu
cd "$(dirname "$0")/.."
[ -f stubs/ptyline.so ] || gcc -shared -fPIC -o stubs/ptyline.so stubs/ptyline.c -ldl
[ -f stubs/Device/bin/Debug/net48/Device.exe ] || dotnet build stubs/Device
[ -f src/bin/Debug/net48/WindowsFormsApplication1.exe ] || dotnet build src

line=$(mktemp -d)
socat_pid= device_pid=
trap 'kill $socat_pid $device_pid 2>/dev/null; rm -rf "$line"' EXIT
socat pty,raw,echo=0,link="$line/board" pty,raw,echo=0,link="$line/program" & socat_pid=$!
while [ ! -e "$line/board" ] || [ ! -e "$line/program" ]; do sleep 0.1; done

export LD_PRELOAD="$PWD/stubs/ptyline.so"
mono stubs/Device/bin/Debug/net48/Device.exe "$line/board" & device_pid=$!
echo "Port: $line/program"
mono src/bin/Debug/net48/WindowsFormsApplication1.exe
