#!/usr/bin/env bash
# Starts the server stand-in and the device with the app; the device reads commands from standard
# input (typed, or a command file). The server stops when the device ends.
set -u
cd "$(dirname "$0")/.."
command -v mono >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete >/dev/null; } || exit 1
dotnet build stubs/Device/Device.csproj -v q -nologo >/dev/null && dotnet build stubs/Server/Server.csproj -v q -nologo >/dev/null || exit 1
port=$(sed -n 's|^server=.*:\([0-9]*\).*|\1|p' stubs/Device/device.settings)
mono stubs/Server/bin/Debug/net48/Server.exe "$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break; sleep 0.1; done
mono stubs/Device/bin/Debug/net48/Device.exe
