#!/usr/bin/env bash
# Builds the program, then runs it as a user would, in a terminal, with the stand-ins in stubs/.
cd "$(dirname "$0")" || exit 1
dotnet build -nologo -v q || exit 1
root=$PWD passed=0 failed=0
export DRIVER_STORE=$(mktemp -d)

run() { # runs the program in folder $1, a newline answering "Press any key"
  out=$(cd "$1" && echo | PATH="$root/stubs:$PATH" script -qec "dotnet $root/bin/Debug/net10.0/ConsoleApplication2.dll" /dev/null)
}
has() { grep -qF "$1" <<<"$out"; }
result() { if [ "$2" = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; echo "$out"; fi; }

dir=$(mktemp -d); cp stubs/CobraRTP_Dual_VCP.inf "$dir"; run "$dir"
has "$dir\\CobraRTP_Dual_VCP.inf" && has "Driver has been successfully installed." && has "ExitCode: 0" &&
  cmp -s stubs/CobraRTP_Dual_VCP.inf "$DRIVER_STORE/oem0.inf"
result install $?

run "$(mktemp -d)"
has "It looks like the driver is not installed." && has "Cannot find" && has "ExitCode: 2"
result "missing .inf" $?

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
