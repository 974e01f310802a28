#!/bin/sh
# Stand-in for the relay controller on the COM port (not the real device): makes a pseudo terminal
# at PORT_PATH and records every byte the program sends through it in OUTPUT_FILE, until it is
# stopped (Ctrl+C). The program opens the pseudo terminal with libptyioctl.so preloaded.
# Usage: stubs/serial_device.sh PORT_PATH OUTPUT_FILE
exec socat -u PTY,link="$1",raw,echo=0 CREATE:"$2"
