#!/usr/bin/env bash
# Tests over HTTP on the running app: builds and starts it as ./start.sh does, then stops it.
cd "$(dirname "$0")/.."
url=http://127.0.0.1:8080
passed=0
failed=0
check()
{
    if [ $? == 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
start()
{
    setsid ./start.sh &
    app=$!
    for i in $(seq 120); do curl -sf -o /dev/null $url/ && return; sleep 1; done
}
stop()
{
    kill -- -$app
    wait $app
}
ajax()
{
    curl -s $url/AjaxPages/AjaxChatRequest.ashx "$@"
}
start

page=$(curl -sf $url/)
[[ $page == *'id="msgName"'*'id="msgText"'*'id="send"'* ]]
check "chat page"

first=$(ajax -d _type=SendChatMsg -d msgName=tester -d msgText=first)
second=$(ajax -d _type=SendChatMsg -d msgName=tester -d msgText=second)
sent='^\{"msgID":([0-9]+),"msgName":"tester","msgIP":"127.0.0.1","msgTime":"[^"]+","msgText":"'
[[ $first =~ $sent'first"}'$ ]] && id=${BASH_REMATCH[1]}
[ -n "$id" ]
check "send echoes the message with its msgID"
[[ $second =~ $sent'second"}'$ && ${BASH_REMATCH[1]} == $((id + 1)) ]]
check "send gives consecutive msgIDs"

messages()
{
    ajax -d _type=GetLastToEnd -d LastID=$1 | sed 's/"msgTime":"[^"]*",//g'
}
stored='{"msgID":'$id',"msgName":"tester","msgIP":"127.0.0.1","msgText":"first"},{"msgID":'$((id + 1))',"msgName":"tester","msgIP":"127.0.0.1","msgText":"second"}'
[ "$(messages $((id - 1)))" == "[$stored]" ]
check "fetch returns the messages after LastID"
[ "$(messages abc)" == "[]" ]
check "fetch with a LastID that is no number"
[ -z "$(ajax -d _type=Unknown)" ]
check "unknown _type gets an empty body"

# Three users send at once, a hundred times over: each time the newest message must be fetched.
missed=0
for i in $(seq 100); do
    newest=$(for j in 1 2 3; do ajax -d _type=SendChatMsg -d msgName=tester -d msgText=at-once & done)
    newest=$(grep -o '"msgID":[0-9]*' <<< "$newest" | cut -d : -f 2 | sort -n | tail -1)
    [ "$(messages $((newest - 1)))" != "[]" ] || missed=$((missed + 1))
done
[ $missed == 0 ]
check "sends at once keep the newest msgID as the cached maximum ($missed missed)"

stop
start
[[ $(messages 0) == *"$stored"* ]]
check "start reads max(msgID) from the database"
stop

echo "$passed passed, $failed failed"
[ $failed == 0 ]
