#!/usr/bin/env bash
# Starts ValnoTro.exe [option] against the stand-in update server (stubs/update_server.py),
# which serves the stand-in main program (stubs/DormeriaMAILClear) and a sample file.
# The app folder (default app/, or $APP_DIR) holds bin/, conf/.xml and served/; the server
# listens on 127.0.0.1:$PORT (default 8080). conf/.xml is written only when absent.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
app=${APP_DIR:-$root/app}
port=${PORT:-8080}

dotnet build "$root/src/ValnoTro/ValnoTro.csproj" -nologo -v q
dotnet build "$root/stubs/DormeriaMAILClear/DormeriaMAILClear.csproj" -nologo -v q

mkdir -p "$app/bin" "$app/conf" "$app/served/data"
cp -r "$root/src/ValnoTro/bin/Debug/net48/." "$app/bin/"
cp "$root/stubs/DormeriaMAILClear/bin/Debug/net48/DormeriaMAILClear.exe" "$app/served/"
echo "Sample file from the stand-in update server." > "$app/served/data/readme.txt"
[ -f "$app/conf/.xml" ] || cat > "$app/conf/.xml" <<XML
<?xml version="1.0" encoding="utf-8"?>
<Profile>
  <CONFIG><DefaultCulture>ko-KR</DefaultCulture></CONFIG>
  <Update><ListFile>fileList.xml</ListFile><ClientUri>http://127.0.0.1:$port/</ClientUri></Update>
</Profile>
XML

python3 "$root/stubs/update_server.py" "$app/served" "$port" &
server=$!
trap 'kill $server' EXIT
for i in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done

cd "$app/bin"
export MONO_IOMAP=all
if [ -n "$DISPLAY" ]; then
  mono ValnoTro.exe "$@"
else
  xvfb-run -a mono ValnoTro.exe "$@"
fi
