#!/usr/bin/env bash
# Install step (as root): Debian's word lists and xdg-utils (the game opens links with xdg-open on Linux),
# then the game's dictionaries made from the word lists, in 002_Assets/Data/dicXX.txt:
# one lowercase word a line, accents dropped, only words of two or more letters of the language's tile set,
# with the game's secret word (GameConfig.secretWord) wherever those letters spell it.
set -euo pipefail
cd "$(dirname "$0")/.."
apt-get update -qq
DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends \
	wamerican wfrench wngerman witalian wportuguese wspanish xdg-utils >/dev/null
export LC_ALL=C.UTF-8

# language, word list, what to do first (proper nouns are dropped; German nouns are lowercased)
dictionary() {
	letters=$(grep -o 'letter="[a-z]"' "002_Assets/Data/alf$1.xml" | cut -d'"' -f2 | tr -d '\n')
	words=$( (sed -e "$3" "/usr/share/dict/$2"; echo bakno) \
		| sed -e 's/ß/ss/g; s/œ/oe/g; s/æ/ae/g; y/àáâãäåçèéêëìíîïñòóôõöùúûüýÿ/aaaaaaceeeeiiiinooooouuuuyy/' \
		| grep -x "[$letters]\{2,\}" | sort -u)
	printf '%s' "$words" > "002_Assets/Data/dic$1.txt"
}
dictionary en american-english '/^[[:upper:]]/d'
dictionary fr french '/^[[:upper:]]/d'
dictionary de ngerman 's/.*/\L&/'
dictionary it italian '/^[[:upper:]]/d'
dictionary pt portuguese '/^[[:upper:]]/d'
dictionary es spanish '/^[[:upper:]]/d'
