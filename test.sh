#!/usr/bin/env bash
# Builds the whole solution, then runs every test program of the solution under Mono (from its own output folder)
# and ends with one line: "N passed, N failed". Exits non-zero if the build or any test program fails.
# A test project marked <WindowsOnlyTests>true</WindowsOnlyTests> is built but not run (it needs WPF).
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Dorrevia.sln -nologo -clp:ErrorsOnly || exit 1
passed=0; failed=0; rc=0
for proj in $(dotnet sln Dorrevia.sln list | grep '\.csproj$' | xargs grep -l "<EnableMSTestRunner>true"); do
  grep -q "<WindowsOnlyTests>true" "$proj" && { echo "== $proj: built, runs on Windows only"; continue; }
  dir=$(dirname "$proj")
  name=$(sed -n 's:.*<AssemblyName>\(.*\)</AssemblyName>.*:\1:p' "$proj")
  echo "== $proj"
  out=$(cd "$dir/bin/Debug" && mono "./$name.exe" 2>&1); r=$?
  echo "$out" | tail -n 40
  p=$(echo "$out" | awk '$1=="succeeded:"{print $2}' | tail -n 1)
  f=$(echo "$out" | awk '$1=="failed:"{print $2}' | tail -n 1)
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
  [ "$r" -eq 0 ] || rc=1
done
echo "$passed passed, $failed failed"
exit $rc
