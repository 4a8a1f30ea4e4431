#!/bin/sh
# The example's licence manager: prints the arguments it was given.
echo "license manager started with: $*"
