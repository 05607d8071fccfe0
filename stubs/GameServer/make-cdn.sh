#!/bin/sh
# Makes the CDN stand-in's content, cdn/Bundles/Android/: version 1.0.0.1 of the game's resources,
# whose one bundle resources/config/config.unity3d (a zip, see the top of
# stubs/UnityEngine/Resources.cs) holds 002_BestHTTP/Resources/config/SummonerExpConfig.xml with
# level 5's exp changed from 600 to 650 (CRLF lines, as XmlLoader reads them), and md5.txt, the
# list HotManager reads: the version, then one line for each file with its MD5 and size.
# The same input gives the same bytes; run it again whenever that table changes.
set -e
here=$(cd "$(dirname "$0")" && pwd)
out=$here/cdn/Bundles/Android
tmp=$(mktemp -d)
sed -e 's/<summonerexp id="5" exp="600"/<summonerexp id="5" exp="650"/' -e 's/$/\r/' \
    "$here/../../002_BestHTTP/Resources/config/SummonerExpConfig.xml" > "$tmp/SummonerExpConfig.xml"
grep -q '<summonerexp id="5" exp="650"' "$tmp/SummonerExpConfig.xml"
chmod 644 "$tmp/SummonerExpConfig.xml"
TZ=UTC touch -d '2000-01-01 00:00:00' "$tmp/SummonerExpConfig.xml"
mkdir -p "$out/resources/config"
rm -f "$out/resources/config/config.unity3d"
(cd "$tmp" && TZ=UTC zip -q -X "$out/resources/config/config.unity3d" SummonerExpConfig.xml)
rm -r "$tmp"
md5=$(md5sum "$out/resources/config/config.unity3d" | cut -c1-32)
size=$(stat -c %s "$out/resources/config/config.unity3d")
printf '{"version":"1.0.0.1"}\n{"path":"resources/config/config.unity3d","md5":"%s","size":%s}\n' "$md5" "$size" > "$out/md5.txt"
