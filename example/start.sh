#!/usr/bin/env bash
# Starts the licence-server stand-in on this machine and the program (scene 0) pointed at it
# through the http_proxy setting; the service address in the code stays as written.
set -e
cd "$(dirname "$0")/.."
PORT="${LICENSE_SERVER_PORT:-8931}"
dotnet build -v q --nologo stubs/LicenseServer/LicenseServer.csproj >/dev/null
dotnet build -v q --nologo example/Example.csproj >/dev/null
dotnet stubs/LicenseServer/bin/Debug/net10.0/LicenseServer.dll "$PORT" &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 1
http_proxy="http://127.0.0.1:$PORT" dotnet example/bin/Debug/net10.0/Example.dll
