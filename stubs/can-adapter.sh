#!/usr/bin/env bash
# Starts the CAN adapter stand-in: builds the pty LD_PRELOAD library and the adapter program,
# links a pty pair with socat (PORT for the program, PORT-adapter for the adapter) and runs the
# adapter, which prints one line per frame. Usage: stubs/can-adapter.sh [PORT] (default /tmp/mr-can)
set -e
here="$(cd "$(dirname "$0")" && pwd)"
port="${1:-/tmp/mr-can}"
gcc -shared -fPIC -o "$here/ptyfix.so" "$here/ptyfix.c" -ldl
dotnet build "$here/CanAdapter/CanAdapter.csproj" -o "$here/CanAdapter/bin/out" -v q -nologo >/dev/null
socat "pty,raw,echo=0,link=$port" "pty,raw,echo=0,link=$port-adapter" &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null' EXIT
while [ ! -e "$port-adapter" ]; do sleep 0.1; done
echo "CAN adapter listening; start the program with LD_PRELOAD=$here/ptyfix.so and use port $port"
mono "$here/CanAdapter/bin/out/CanAdapter.exe" "$port-adapter"
