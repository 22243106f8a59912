#!/usr/bin/env bash
# The client's main window (formRensaren_Shown) checks the registry for the Windows VC++ 14 runtime (needed by the
# Windows browser engine) and else stops on a modal "Il manque un composant" and runs vc_redist.exe. Linux has no such
# component: mark it present in Mono's registry of the machine so that the window goes on to the login.
set -euo pipefail
d=/etc/mono/registry/LocalMachine/software/microsoft/visualstudio/14.0/vc/runtimes/x64
mkdir -p "$d"
printf '<values>\n<value name="Installed"\ntype="int">1</value>\n</values>\n' > "$d/values.xml"
