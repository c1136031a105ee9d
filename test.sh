#!/bin/sh
# Builds, then runs the built Autoflash.exe under Mono from a temporary folder, as a user does.
cd "$(dirname "$0")" && dotnet build -o bin >/dev/null || exit 1
t=$(mktemp -d) p=0 f=0
cp -r bin/Autoflash.exe bin/stubs "$t"
check() { if [ "$2" = "$3" ]; then p=$((p+1)); else f=$((f+1)); echo "FAIL $1: got '$2'"; fi; }
run() { printf "$1" > "$t/Script.ini"; out=$(cd "$t" && MONO_IOMAP=all mono Autoflash.exe; echo "rc=$?"); }
alive() { [ -e /proc/$1 ] && echo yes || echo no; }

# closing: SCM exactly and any name holding ECTool, case-sensitive; then the launch
# (each in a shell that waits for it, so that a closed tool is reaped at once, as a user's would be)
for n in SCM myECTool scm SCM2; do
  cp /bin/sleep "$t/$n"; ("$t/$n" 60 >/dev/null & echo $! > "$t/$n.pid"; wait) &
done
sleep 1

run '[Flash]\nTool=x,-y\nTool=stubs/flashtool,-f firmware.bin,-z\n'
set -- $(cat "$t/SCM.pid" "$t/myECTool.pid" "$t/scm.pid" "$t/SCM2.pid")
check closing "$(alive $1) $(alive $2) $(alive $3) $(alive $4)" "no no yes yes"
check launch "$out" "flashtool -f firmware.bin
rc=0"
kill "$@" 2>/dev/null

# a last line without a comma launches nothing, and the program exits 1
run '[Flash]\nTool=stubs/flashtool,-f a\nTool=stubs/flashtool\n'
check "no comma" "$out" "rc=1"

rm -rf "$t"
echo "$p passed, $f failed"
[ $f = 0 ]
