#!/usr/bin/env bash
# The test command: builds, then runs the tests in two network namespaces made for this run and joined by a veth
# pair: the app side (dotnet test) and the driver side (three stubs/Driver stand-ins). Nothing is sent on this
# machine's real interfaces. Needs root and iproute2. Arguments go to `dotnet test`; with `start` as the first
# argument the program itself (stubs/Tablet) runs on the app side instead of the tests, until Ctrl-C.
set -euo pipefail
cd "$(dirname "$0")/.."

if ! command -v ip >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq iproute2 >/dev/null
fi

tests=tests/garteNex.Tests/garteNex.Tests.csproj
dotnet build stubs/Driver/Driver.csproj
dotnet build "$tests"
if [ "${1:-}" = start ]; then
    dotnet build stubs/Tablet/Tablet.csproj
fi
driver_dll=stubs/Driver/bin/Debug/net10.0/Driver.dll

id=$$
app_ns=gnx-app-$id
drv_ns=gnx-drv-$id
app_if=gnxa$id
drv_if=gnxd$id
net=10.231.$((id % 250 + 1))
logs=$(mktemp -d "${TMPDIR:-/tmp}/gnx-drivers.XXXXXX")
pids=()

cleanup() {
    local status=$?
    for pid in "${pids[@]}"; do
        kill "$pid" 2>/dev/null || true
    done
    for pid in "${pids[@]}"; do
        wait "$pid" 2>/dev/null || true
    done
    ip netns del "$app_ns" 2>/dev/null || true
    ip netns del "$drv_ns" 2>/dev/null || true
    exit "$status"
}
trap cleanup EXIT
trap 'exit 130' INT TERM

ip netns add "$app_ns"
ip netns add "$drv_ns"
ip link add "$app_if" type veth peer name "$drv_if"
ip link set "$app_if" netns "$app_ns"
ip link set "$drv_if" netns "$drv_ns"
ip -n "$app_ns" addr add "$net.1/24" brd + dev "$app_if"
for host in 11 12 13; do
    ip -n "$drv_ns" addr add "$net.$host/24" brd + dev "$drv_if"
done
for ns in "$app_ns" "$drv_ns"; do
    ip -n "$ns" link set lo up
done
ip -n "$app_ns" link set "$app_if" up
ip -n "$drv_ns" link set "$drv_if" up

# Three drivers: constant-current Force 12 (252/18), constant-voltage Thor 16 (252/22), and a Force 12 whose
# firmware 7.10 is below the app's 7.28 gate. UID bytes 2-3 are the model.
ips=("$net.11" "$net.12" "$net.13")
uids=(7A70FC120011 7A70FC160012 7A70FC120013)
labels=("Hall Force" "Stage Thor" "Old Force")
models=("Force 12" "Thor 16" "Force 12")
firmware=(7.30 7.30 7.10)
outputs=(12 16 12)
for i in 0 1 2; do
    ip netns exec "$drv_ns" dotnet "$driver_dll" "${ips[$i]}" "${uids[$i]}" --outputs "${outputs[$i]}" \
        --fw "${firmware[$i]}" --label "${labels[$i]}" >"$logs/driver$((i + 1)).log" 2>&1 &
    pids+=($!)
done
for i in 0 1 2; do
    log=$logs/driver$((i + 1)).log
    for _ in $(seq 300); do
        grep -q '^LISTEN' "$log" && break
        kill -0 "${pids[$i]}" 2>/dev/null || break
        sleep 0.1
    done
    if ! grep -q '^LISTEN' "$log"; then
        echo "driver $((i + 1)) did not start:" >&2
        cat "$log" >&2
        exit 1
    fi
done
echo "drivers listening on ${ips[*]} (logs in $logs)"

join() {
    local IFS=,
    echo "$*"
}
export GARTENEX_APP_IP=$net.1
export GARTENEX_DRIVER_IPS=$(join "${ips[@]}")
export GARTENEX_DRIVER_UIDS=$(join "${uids[@]}")
export GARTENEX_DRIVER_LABELS=$(join "${labels[@]}")
export GARTENEX_DRIVER_MODELS=$(join "${models[@]}")
export GARTENEX_DRIVER_FIRMWARE=$(join "${firmware[@]}")
export GARTENEX_DRIVER_OUTPUTS=$(join "${outputs[@]}")
export GARTENEX_DRIVER_LOGS=$logs

set +e
if [ "${1:-}" = start ]; then
    ip netns exec "$app_ns" dotnet stubs/Tablet/bin/Debug/net10.0/Tablet.dll
else
    ip netns exec "$app_ns" dotnet test --no-build tests/garteNex.Tests "$@"
fi
status=$?
set -e
exit "$status"
