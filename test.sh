#!/usr/bin/env bash
# 모두 빌드하고 테스트 실행 (socat pty 쌍, Xvfb)
set -eu
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/ptyline.so stubs/ptyline.c -ldl
dotnet build stubs/Device
LD_PRELOAD="$PWD/stubs/ptyline.so" xvfb-run -a dotnet test tests
