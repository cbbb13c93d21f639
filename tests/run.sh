#!/usr/bin/env bash
# Builds the program, the DevExpress stand-in and the tests, and runs the tests under Mono.
set -eu
cd "$(dirname "$0")/.."
dotnet test SOLMERIO.sln
