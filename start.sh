#!/bin/bash
# 启动站点：Mono FastCGI 服务器在 9000 端口运行 src/，nginx 在 54677 端口把请求转给它
cd "$(dirname "$0")"
fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 &
trap "kill $!" EXIT
nginx -p "$PWD/" -c "$PWD/nginx.conf"
