#!/bin/bash
# Builds the product and runs it here: the Santander stand-in (stubs/Santander) and the example shop (example/)
# behind nginx on 127.0.0.1.
#   ./run.sh start   build, install the client certificate when needed, start both sites, wait until they answer
#   ./run.sh stop    stop what start started
#   ./run.sh test    start, run all tests, stop
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
STANDIN=http://127.0.0.1:8081
SHOP=http://127.0.0.1:8082

build() {
    dotnet build tests/Tests.csproj -nologo -v q
    mkdir -p stubs/Santander/bin example/bin example/Santander
    cp 001_Source/src/bin/Debug/net48/Minovia.SantanderCommunication.dll stubs/Santander/bin/
    cp 002_SantanderCommerce/src/bin/Debug/net48/*.dll example/bin/
    cp 002_SantanderCommerce/src/SantanderCommerce/Santander/*.ascx example/Santander/
}

# The client certificate that Santander issues to the shop, in Mono's machine store (My).
certificate() {
    if ! certmgr -list -c -m My | grep -q "Unique Hash"; then
        mkdir -p "$RUN"
        openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=SantanderClient \
            -addext keyUsage=nonRepudiation,digitalSignature -keyout "$RUN/client.key" -out "$RUN/client.cer"
        certmgr -add -c -m My "$RUN/client.cer"
    fi
}

site() { # name, fastcgi port, web port
    fastcgi-mono-server4 /applications=/:$ROOT/$1/ /socket=tcp:127.0.0.1:$2 > "$RUN/$(basename $1).log" 2>&1 &
    echo $! >> "$RUN/pids"
    cat >> "$RUN/nginx.conf" <<CONF
    server {
        listen 127.0.0.1:$3;
        root $ROOT/$1;
        location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass 127.0.0.1:$2; }
    }
CONF
}

wait_for() {
    for i in $(seq 180); do
        case $(curl -s -o /dev/null -w "%{http_code}" "$1") in 000|502|504) sleep 1 ;; *) return 0 ;; esac
    done
    echo "no answer from $1" >&2
    return 1
}

start() {
    build
    certificate
    stop
    mkdir -p "$RUN"
    printf 'daemon off;\npid %s;\nerror_log %s;\nevents {}\nhttp {\n    access_log off;\n' "$RUN/nginx.pid" "$RUN/nginx-error.log" > "$RUN/nginx.conf"
    site stubs/Santander 9081 8081
    site example 9082 8082
    echo "}" >> "$RUN/nginx.conf"
    nginx -c "$RUN/nginx.conf" > /dev/null 2>&1 &
    echo $! >> "$RUN/pids"
    wait_for $STANDIN/OFS.asmx
    wait_for $SHOP/Config.aspx
    echo "Santander stand-in: $STANDIN/OFS.asmx (EC website: $STANDIN/EC.aspx)"
    echo "Example shop: $SHOP/Config.aspx (configure), $SHOP/Checkout.aspx (check out)"
}

stop() {
    if [ -f "$RUN/pids" ]; then
        kill $(cat "$RUN/pids") 2> /dev/null || true
        rm "$RUN/pids"
    fi
}

case "$1" in
    start) start ;;
    stop) stop ;;
    test) trap stop EXIT; start; dotnet test tests/Tests.csproj --no-build ;;
    *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
