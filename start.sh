#!/bin/bash
# Builds DesktopTweet and the stand-ins in stubs/, starts the picture host stand-in (unless
# something already listens on its port), points the program's settings at it, and runs the
# program under Mono with the user32 stand-in. Needs an X display (DISPLAY) with a tray.
#   DT_PORT (8089), DT_USER (demo), DT_PASSWORD (secret), DT_LATEST_VERSION (1.0)
set -e
cd "$(dirname "$0")"
port=${DT_PORT:-8089}
out=src/bin/Release/net48

dotnet build src/DesktopTweet.csproj -c Release -nologo -v q
gcc -shared -fPIC -O2 -o stubs/libuser32.so stubs/user32.c -lX11 -lpthread
sed -i -e "/name=\"TwitPicUrl\"/,/<\/value>/ s#<value>.*</value>#<value>http://127.0.0.1:$port/twitpic/api/</value>#" \
       -e "/name=\"YfrogUrl\"/,/<\/value>/ s#<value>.*</value>#<value>http://127.0.0.1:$port/yfrog/api/</value>#" \
       -e "/name=\"UpdateCheckUrl\"/,/<\/value>/ s#<value>.*</value>#<value>http://127.0.0.1:$port/update</value>#" \
       "$out/DesktopTweet.exe.config"

if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
    python3 stubs/picture_host.py --port "$port" --user "${DT_USER:-demo}" \
        --password "${DT_PASSWORD:-secret}" --version "${DT_LATEST_VERSION:-1.0}" &
    host=$!
    trap 'kill $host' EXIT
fi

# Mono names another process after its executable image, so a running copy is found by name
# (Program.PrevInstanceExists) only when Mono runs under the program's name, as on Windows.
cp -u "$(readlink -f "$(command -v mono)")" "$out/DesktopTweet"
LD_LIBRARY_PATH="$PWD/stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" "$out/DesktopTweet" "$out/DesktopTweet.exe"
