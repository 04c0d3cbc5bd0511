#!/usr/bin/env bash
# Builds and starts the service program together with the stand-ins it needs: the insurer's B2B
# services and the gateway server. Each prints where it listens; Ctrl+C stops all three.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ECommunication.slnx -nologo -v q
export MONO_IOMAP=all
trap 'kill $(jobs -p) 2>/dev/null' EXIT
mono stubs/B2BServices/bin/Debug/net48/B2BServices.exe &
mono stubs/GatewayServer/bin/Debug/net48/GatewayServer.exe &
mono src/ECommunicationServerService/bin/Debug/net48/ECommunicationServerService.exe
