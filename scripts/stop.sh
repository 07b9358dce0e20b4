#!/bin/bash
# Stops what scripts/start.sh started.
source "$(dirname "$0")/services.sh"
stop_all "$ROOT/run/app"
