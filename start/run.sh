#!/usr/bin/env bash
# The start (the host stand-in) with the game server stand-in: starts stubs/GameServer on the game's ports, runs
# the game with this terminal's input, and stops the server when the game ends.
# Usage: start/run.sh [--port N] [--web 127.0.0.1:N] [other start settings...]
#        server settings through SERVER_ARGS, e.g. SERVER_ARGS="--is-release true --update-type 3" start/run.sh
cd "$(dirname "$0")/.."
GAME=start/bin/Debug/net48/Start.exe SERVER=stubs/GameServer/bin/Debug/net48/GameServer.exe
[ -f "$GAME" ] && [ -f "$SERVER" ] || dotnet build Assembly-CSharp.slnx -nologo -v q || exit 1
PORT=${HALL_PORT:-9300} WEB=${HALL_WEB:-127.0.0.1:9301}
for ((i = 1; i < $#; i++)); do
  case "${!i,,}" in --port) j=$((i + 1)); PORT=${!j} ;; --web) j=$((i + 1)); WEB=${!j} ;; esac
done
exec 3> >(exec mono "$SERVER" --port "$PORT" --http-port "${WEB##*:}" ${SERVER_ARGS:-})
SERVER_PID=$!
trap 'exec 3>&-; sleep 0.5; kill $SERVER_PID 2>/dev/null' EXIT
for _ in $(seq 50); do (exec 6<>/dev/tcp/127.0.0.1/"${WEB##*:}") 2>/dev/null && break; sleep 0.1; done
HALL_PORT=$PORT HALL_WEB=$WEB mono "$GAME" "$@"
