#!/usr/bin/env bash
# Makes the client certificate the B2B calls send (CN=eKontrol Test Client) and stores it with its
# private key in the current user's "My" store of Mono, unless it is already there. certmgr writes
# that store to certs/My, X509Store(StoreLocation.CurrentUser) reads certs/MY: MY links to My.
set -euo pipefail
certs="$HOME/.config/.mono/certs"
mkdir -p "$certs/My"
[ -L "$certs/MY" ] || { rm -rf "$certs/MY"; ln -s My "$certs/MY"; }
if certmgr -list -c My 2>/dev/null | grep "CN=eKontrol Test Client" >/dev/null; then
  exit 0
fi
dir=$(mktemp -d)
openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=eKontrol Test Client" \
  -addext "keyUsage=digitalSignature,keyEncipherment" -addext "extendedKeyUsage=clientAuth" \
  -keyout "$dir/key.pem" -out "$dir/cert.pem" 2>/dev/null
openssl pkcs12 -export -inkey "$dir/key.pem" -in "$dir/cert.pem" -passout pass:ekontrol \
  -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -out "$dir/client.pfx"
certmgr -add -c -p ekontrol My "$dir/client.pfx" >/dev/null
# A second certificate, without its private key, for the store filters.
openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=eKontrol Test Without Key" \
  -keyout "$dir/key2.pem" -outform der -out "$dir/nokey.cer" 2>/dev/null
certmgr -add -c My "$dir/nokey.cer" >/dev/null
rm -rf "$dir"
