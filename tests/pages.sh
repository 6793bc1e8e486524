#!/usr/bin/env bash
# Smoke test of webSample1 through HTTP: starts the site, connects on Default.aspx as a browser would,
# presses the main button of each page with input that it makes, checks what the handler writes, stops the site.
set -uo pipefail
cd "$(dirname "$0")/.."
work="$(mktemp -d)"
site=http://127.0.0.1:8080
bash 002_webSample1/start.sh > "$work/start.log" 2>&1 &
server=$!
trap 'kill $server; wait $server; rm -rf "$work"' EXIT
for i in $(seq 180); do
  curl -sf -o /dev/null "$site/Default.aspx" && break
  sleep 1
done
{ printf '\xff\xd8\xff\xe0'; head -c 100000 /dev/urandom; } > "$work/photo.jpg"  # past nginx's in-memory body buffers
passed=0 failed=0

get() {
  curl -s -b "$work/jar" -c "$work/jar" -o "$work/page.html" "$site/$1"
}

# Posts the form of the page last read back to it, with its hidden fields and the fields given as curl -F arguments
post() {
  local page=$1 fields=()
  shift
  while IFS= read -r field; do
    fields+=(--form-string "$field")
  done < <(grep -o '<input type="hidden" name="[^"]*" id="[^"]*" value="[^"]*"' "$work/page.html" |
           sed -E 's/^.*name="([^"]*)".*value="([^"]*)"$/\1=\2/' | grep -v '^__EVENT\(TARGET\|ARGUMENT\)=')
  curl -s -b "$work/jar" -c "$work/jar" -o "$work/page.html" "${fields[@]}" "$@" "$site/$page"
}

# check NAME TEXT...: each TEXT stands in the page last read
check() {
  local name=$1 text
  shift
  for text in "$@"; do
    if ! grep -qF -- "$text" "$work/page.html"; then
      echo "FAIL $name: no '$text' in the page"
      sed -e 's/<[^>]*>/ /g' "$work/page.html" | tr -s ' \n' | head -c 1500
      echo
      failed=$((failed + 1))
      return
    fi
  done
  echo "ok   $name"
  passed=$((passed + 1))
}

# same_connections NAME COMMAND...: the site holds no more connections to sample1 after COMMAND than before it
same_connections() {
  local name=$1 before after
  shift
  before=$(connections)
  "$@"
  after=$(connections)
  if [ "$after" -le "$before" ]; then echo "ok   $name"; passed=$((passed + 1)); else
    echo "FAIL $name: $before connections before, $after after"; failed=$((failed + 1)); fi
}
connections() {
  mysql -N -e "SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE USER = 'sample1'"
}
thrice() {
  local i
  for i in 1 2 3; do "$@" > /dev/null; done
}

get Default.aspx
post Default.aspx -F txtServer=localhost -F txtDatabase=sample1 -F txtUsername=sample1 -F txtPassword=sample1 \
  -F cboDBType=MySQL -F btnConnect=Connect
check "Default: connect" 'value="Connected"' 'name="btnOpenSP" value="Open stored procedure" id="btnOpenSP"'
for button in btnOpenSP:frmOpenSP btnExecSP:frmExecSP btnReadRecordSP:frmReadRecordFromSP btnSPBLOBParam:frmSPWithParamBLOB \
              btnInsertSQL:frmInsertSQL btnUpdateSQL:frmUpdateSQL btnOpenQuery:frmOpenQuery btnExecuteBatch:frmExecuteBatchSQL; do
  post Default.aspx -F "${button%%:*}=go"
  check "Default: ${button%%:*} opens ${button#*:}" "window.open('${button#*:}.aspx')"
done

get frmOpenSP.aspx
post frmOpenSP.aspx -F cboCountry=1 -F cboAddressType=1 -F btnOpenSP=Open
check "frmOpenSP: PersonsByCountry" 'value="OPen OK"' '<td>Perez</td>'

get frmOpenQuery.aspx
post frmOpenQuery.aspx -F cboCountry=1 -F cboAddressType=1 -F btnOpenSP=Open
check "frmOpenQuery: query with parameters" 'value="Open Query OK"' '<td>Av. Amazonas 100</td>'

get frmExecSP.aspx
post frmExecSP.aspx -F txtFirstName=Smoke -F txtLastName=ExecSP -F cboCivilState=2 -F btnExecSP=Execute
check "frmExecSP: NewPerson" 'value="New record inserted, PersonID = ' '<td>ExecSP</td>'

get frmReadRecordFromSP.aspx
post frmReadRecordFromSP.aspx -F cboCountry=1 -F cboAddressType=1 -F cboCivilState=1 -F btnRead=Read
check "frmReadRecordFromSP: reader" 'value="The first person encountered was in the record: 1"' 'value="Juan"'
same_connections "frmReadRecordFromSP: a reader with no rows is closed" thrice post frmReadRecordFromSP.aspx \
  -F cboCountry=3 -F cboAddressType=2 -F cboCivilState=1 -F btnRead=Read

get frmSPWithParamBLOB.aspx
post frmSPWithParamBLOB.aspx -F cboPerson=1 -F "FileUpload1=@$work/photo.jpg;type=image/jpeg" -F btnInsertImage=Update
check "frmSPWithParamBLOB: UpdatePhoto" 'value="Photo Updated"' 'src="photo.jpg"'
curl -s -o "$work/page.html" "$site/photo.jpg"
if cmp -s "$work/page.html" "$work/photo.jpg"; then check "frmSPWithParamBLOB: photo read back"; else
  echo "FAIL frmSPWithParamBLOB: photo read back"; failed=$((failed + 1)); fi
get frmSPWithParamBLOB.aspx
same_connections "frmSPWithParamBLOB: the photo's reader is closed" thrice post frmSPWithParamBLOB.aspx -F cboPerson=1 -F Button1=View

get frmInsertSQL.aspx
post frmInsertSQL.aspx -F txtFirstName=Smoke -F txtLastName=InsertSQL -F cboCivilState=1 -F txtComments=Comments \
  -F "FileUpload1=@$work/photo.jpg;type=image/jpeg" -F btnInsert=Insert
check "frmInsertSQL: ebINSERT" 'value="New person inserted, the new personID = ' '<td>InsertSQL</td>'

get frmUpdateSQL.aspx
post frmUpdateSQL.aspx -F txtStreet=x -F txtCity=y -F cboCountry=1 -F txtPhone= -F txtFax= -F btnUpdate=Update
check "frmUpdateSQL: Update asks for a row first" 'value="Select a record to update"'
post frmUpdateSQL.aspx -F __EVENTTARGET=GridView1 -F '__EVENTARGUMENT=Select$0'
check "frmUpdateSQL: select an address" 'value="Av. Amazonas 100"'
post frmUpdateSQL.aspx -F 'txtStreet=Smoke street 9' -F txtCity=Quito -F cboCountry=1 -F txtPhone=123 -F txtFax= \
  -F "FileUpload1=@$work/photo.jpg;type=image/jpeg" -F btnUpdate=Update
check "frmUpdateSQL: ebUPDATE" 'value="Update record"'
get frmUpdateSQL.aspx
check "frmUpdateSQL: address read back" '<td>Smoke street 9</td>'

get frmExecuteBatchSQL.aspx
post frmExecuteBatchSQL.aspx -F txtFirstName=Smoke -F txtLastName=Batch -F cboCivilState=1 -F 'txtStreet=Batch street 1' \
  -F txtCity=Lima -F cboCountry=2 -F txtPhone=555 -F txtFax= -F cboAddressType=2 -F ExecBatch=Execute
check "frmExecuteBatchSQL: ebBATCH" 'value="batch run fine!!!"'
get frmOpenQuery.aspx
post frmOpenQuery.aspx -F cboCountry=2 -F cboAddressType=2 -F btnOpenSP=Open
check "frmExecuteBatchSQL: person linked to the address" '<td>Batch street 1</td>'

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
