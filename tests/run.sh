#!/bin/sh
# Builds and starts the site with start.sh, puts trades into its database and checks each job through GETs
# to the running page; stops the FastCGI server and nginx that it started. Ends with 'N passed, N failed'.
cd "$(dirname "$0")/.."
SITE=src
./start.sh || exit 1
trap 'kill $(cat .run/nginx.pid) $(cat .run/fastcgi.pid)' EXIT
URL=http://127.0.0.1:${PORT:-8080}/FrontEnd/PreviousTrades.aspx
for i in $(seq 60); do curl -sf -o /dev/null "$URL?param=1" && break; sleep 1; done

mysql trades -e "DELETE FROM PreviousTrades WHERE sClient LIKE 'TEST%';
    INSERT INTO PreviousTrades (nTradeNumber, nTradedTime, sClient) VALUES
    (1, 100, 'TEST1'), (2, 200, 'TEST1'), (3, 150, 'TEST2'), (4, 900, 'TEST1')"
mysql -e "CREATE USER IF NOT EXISTS 'trader2'@'%' IDENTIFIED BY 'tra;der'; GRANT ALL ON trades.* TO 'trader2'@'%'"
QS="DBIP=127.0.0.1&DBName=trades&DBUID=trader&DBPWD=trader&sUser=run$$&sClient1=TEST1&dateFrom=100&dateTo=500&colsep=,&rowsep=~"
EXPECT="1/TEST1/89 2/TEST1/89 "
KEY=$(sed -n 's/.*key="WAVE_API_KEY" value="\([^"]*\)".*/\1/p' $SITE/Web.config)
ERRORS=$(cat $SITE/Logs/FE_*.txt 2>/dev/null | grep -c "PreviousTrades.aspx | Page_Load | System.FormatException")

pass=0
fail=0
check()
{
    if [ "$2" = "$3" ]; then pass=$((pass + 1)); echo "ok: $1"; else fail=$((fail + 1)); echo "FAILED: $1: got [$2], expected [$3]"; fi
}
get()
{
    curl -s -G "$URL" "$@"
}
# trade number / client / number of fields of each row of the answer
trades()
{
    get "$@" | tr '~\t' '\n,' | awk -F, '{ print $12 "/" $61 "/" NF }' | tr '\n' ' '
}

check "plain query string" "$(trades --data "$QS")" "$EXPECT"
check "type=1 without enct reads the plain query string" "$(trades --data "type=1&$QS")" "$EXPECT"
check "type=1, base64" "$(trades --data type=1 --data-urlencode "enct=$(printf %s "$QS" | base64 -w0)")" "$EXPECT"
ENCT=$(printf %s "$QS" | openssl enc -des-ede -K $(printf %s "$KEY" | md5sum | cut -c1-32) -nosalt -a -A)
check "type=2, TripleDES" "$(trades --data type=2 --data-urlencode "enct=$ENCT")" "$EXPECT"
check "a password with a semicolon" \
    "$(trades --data "DBIP=127.0.0.1&DBName=trades&DBUID=trader2&DBPWD=tra%3Bder${QS#*DBPWD=trader}")" "$EXPECT"
check "a tab as colsep" "$(trades --data "${QS%%&colsep=*}&colsep=%09&rowsep=~")" "$EXPECT"
check "param answers nothing" "$(get --data "param=1&$QS")" ""
check "a filter that is not a number answers an empty page" "$(get --data "$QS&nNSEEQ=x")" ""

LOG=$(cat $SITE/Logs/ErrorLog_*.txt | grep "sUser=run$$")
check "every request is logged, DBPWD masked" \
    "$(echo "$LOG" | grep -c "DBUID=trader&DBPWD=\*\*\*\*&sUser") $(echo "$LOG" | grep -c "DBPWD=trader")" "6 0"
check "the error is logged" \
    "$(($(cat $SITE/Logs/FE_*.txt | grep -c "PreviousTrades.aspx | Page_Load | System.FormatException") - ERRORS))" "1"

echo "$pass passed, $fail failed"
[ $fail -eq 0 ]
