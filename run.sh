#!/usr/bin/env bash
# Starts the game: the backend stand-in on loopback, then the host (SplashScene onwards), then
# stops the backend. GAME_SERVER_URL picks the port (default http://127.0.0.1:8080).
set -euo pipefail
cd "$(dirname "$0")"
export GAME_SERVER_URL="${GAME_SERVER_URL:-http://127.0.0.1:8080}"
dotnet build host/Host.csproj -v:q -nologo >/dev/null
dotnet build stubs/GameServer/GameServer.csproj -v:q -nologo >/dev/null
PORT="${GAME_SERVER_URL##*:}"
exec 3< <(exec dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "${PORT%%/*}")
SERVER=$!
trap 'kill $SERVER' EXIT
# Ready once the backend prints its listening line (a connection while it starts can crash it).
while read -r line <&3; do echo "$line"; [[ $line != "GameServer listening"* ]] || break; done
cat <&3 &
dotnet host/bin/Debug/net10.0/Host.dll "$@"
