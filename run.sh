#!/usr/bin/env bash
# Starts the game: the server stand-in in the background (its log in $SERVER_LOG), then the host reading input lines
# from stdin (arguments go to the host: a scene name, default UIMenu2); the server is stopped when the host ends.
set -e
cd "$(dirname "$0")"
export GAME_SERVER_PORT="${GAME_SERVER_PORT:-8080}"
export GAME_SERVER_URL="http://127.0.0.1:$GAME_SERVER_PORT"
SERVER_LOG="${SERVER_LOG:-${TMPDIR:-/tmp}/game-server.log}"
for project in stubs/Server/Server.csproj host/Host.csproj; do
    log=$(dotnet build "$project" -nologo -v q 2>&1) || { echo "$log" >&2; exit 1; }
done
: > "$SERVER_LOG"
dotnet run --no-build --project stubs/Server >> "$SERVER_LOG" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null' EXIT
for i in $(seq 150); do
    grep -q "listening" "$SERVER_LOG" 2>/dev/null && break
    kill -0 $server 2>/dev/null || { cat "$SERVER_LOG" >&2; exit 1; }
    sleep 0.1
done
dotnet run --no-build --project host -- "$@"
