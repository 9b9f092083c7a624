#!/usr/bin/env bash
# Starts MariaDB, creates the database, its user and the chatMsg table where they are missing, builds,
# and serves the app at http://127.0.0.1:8080/ until it is stopped.
set -e
cd "$(dirname "$0")"
service mariadb start > /dev/null
mysql -e "create database if not exists ajaxchat; create user if not exists ajaxchat@localhost identified by 'ajaxchat'; grant all on ajaxchat.* to ajaxchat@localhost;"
mysql ajaxchat < AjaxChat.Model/chatMsg.sql
dotnet build AjaxChat.WebApp -nologo -v q
fastcgi-mono-server4 /applications=/:"$PWD/AjaxChat.WebApp" /socket=tcp:127.0.0.1:9000 &
trap 'kill $!' EXIT
nginx -p "$PWD/" -c nginx.conf
