#!/usr/bin/env bash
# Starts the leaderboard stand-in on 127.0.0.1:8765, then the game (under Xvfb when there is no display).
set -e
cd "$(dirname "$0")"
mkdir -p /Documents
dotnet build -v q stubs/Scoreoid/ScoreoidServer.csproj
dotnet stubs/Scoreoid/bin/Debug/net10.0/ScoreoidServer.dll 8765 &
trap "kill $!" EXIT
export SCOREOID_URL=http://127.0.0.1:8765/ ALSOFT_DRIVERS=${ALSOFT_DRIVERS-null}
if [ -n "${DISPLAY:-}" ]; then
  dotnet run --project Blobs.csproj
else
  xvfb-run -a -s '-screen 0 960x544x24' dotnet run --project Blobs.csproj
fi
