/*
 * Converts between world positions and an integer board grid with cells of GameConfig.tileSize.
 * Board squares run from -7 to 7 on both axes, and the rack band lies just below the board. Also
 * provides text helpers that read TextAssets without their byte-order mark and build save strings
 * whose fields each end in GameConfig.splitChar.
 */
using System.IO;
using System.Xml;
using UnityEngine;

namespace Helpers {
    public static class Coordinates {
        /// <summary>
        /// Snaps a position to the nearest grid point and sets its height to 0. For example, with a
        /// tileSize of 1, x=2.6 becomes 3. Mathf.RoundToInt rounds exact halves to the even number.
        /// </summary>
        public static Vector3 WorldToBlockPosition(Vector3 position) {
            float x = Mathf.RoundToInt(position.x / GameConfig.tileSize) * GameConfig.tileSize;
            float z = Mathf.RoundToInt(position.z / GameConfig.tileSize) * GameConfig.tileSize;

            return new Vector3(x, 0.0f, z);
        }

        public static Vector2 PosToBoardCoord(Vector3 position) {
            int x = Mathf.RoundToInt(position.x / GameConfig.tileSize);
            int z = Mathf.RoundToInt(position.z / GameConfig.tileSize);

            return new Vector2(x, z);
        }

        public static Vector3 BoardCoordToPos(Vector2 boardCoordinates) {
            float x = boardCoordinates.x * GameConfig.tileSize;
            float z = boardCoordinates.y * GameConfig.tileSize;

            return new Vector3(x, 0.0f, z);
        }

        /// <summary>
        /// The board is 15 by 15, centred on (0,0). A square lies on the board when neither
        /// coordinate's absolute value exceeds 7.
        /// </summary>
        public static bool IsTileInBoard(Vector2 boardCoordinates) {
            return !(Mathf.Abs(boardCoordinates.x) > 7 || Mathf.Abs(boardCoordinates.y) > 7);
        } 

        /// <summary>
        /// Rounds the position exactly as PosToBoardCoord does before applying the same bounds
        /// check.
        /// </summary>
        public static bool IsTileInBoard(Vector3 position) {
            int x = Mathf.RoundToInt(position.x / GameConfig.tileSize);
            int z = Mathf.RoundToInt(position.z / GameConfig.tileSize);

            return (!(Mathf.Abs(x) > 7 || Mathf.Abs(z) > 7));
        }

        /// <summary>
        /// Rack slots are spaced tileDist apart along x from rackAnchor. The anchor's y component
        /// is used as the world z.
        /// </summary>
        public static Vector3 GetPosOnRack(int tileIndex) {
            return new Vector3(GameConfig.rackAnchor.x + tileIndex * GameConfig.tileDist, 0, GameConfig.rackAnchor.y);
        }

        public static int GetTileCoordinateX(float xPos) {
            return Mathf.RoundToInt(xPos / GameConfig.tileSize);
        }

        /// <summary>
        /// The rack area spans the board's x range and the two grid rows y=-8 and y=-9 just below
        /// the board.
        /// </summary>
        public static bool IsTileInRack(Vector2 boardCoordinates) {
            return (!(Mathf.Abs(boardCoordinates.x) > 7) && boardCoordinates.y <= -8 && boardCoordinates.y >= -9);
        }

        public static bool IsTileInRack(Vector3 position) {
            Vector2 boardCoord = PosToBoardCoord(position);
            return IsTileInRack(boardCoord);
        }
    }

    public static class Texts {
        /* Usuwa pierwsze znaki, ktore pojaarly sie w watpliwym formatowaniu UTF-8 */
        public static string GetTextWithoutBOM(TextAsset textAsset) {
            MemoryStream ms = new MemoryStream(textAsset.bytes);

            // With byte-order detection on, StreamReader picks the encoding from a leading BOM and
            // leaves the BOM out of the returned text.
            StreamReader sr = new StreamReader(ms, true);
            string text = sr.ReadToEnd(); 
            sr.Close();
            ms.Close();

            return text;
        }

        public static XmlTextReader GetReader(TextAsset textAsset) {
            return new XmlTextReader(new StringReader(GetTextWithoutBOM(textAsset)));
        }

        /// <summary>
        /// Each value gets its own trailing separator, so concatenated results split back into
        /// fields in the same order. Vectors add one field per component.
        /// </summary>
        public static string ToSaveFormat(string s) {
            return s + GameConfig.splitChar;
        }

        public static string ToSaveFormat(char c) {
            return ToSaveFormat(c.ToString());
        }

        public static string ToSaveFormat(int i) {
            return ToSaveFormat(i.ToString());
        }

        public static string ToSaveFormat(float f) {
            return ToSaveFormat(f.ToString());
        }

        public static string ToSaveFormat(Vector2 v) {
            return ToSaveFormat(v.x) + ToSaveFormat(v.y);
        }

        public static string ToSaveFormat(Vector3 v) {
            return ToSaveFormat(v.x) + ToSaveFormat(v.y) + ToSaveFormat(v.z);
        }

        public static string RewriteWord(char[] letters) {
            string word = string.Empty;
            foreach (char letter in letters) {
                word += letter.ToString();
            }

            return word;
        }

        public static int CountChar(string word, char c) {
            int count = 0;
            foreach (char letter in word) {
                if (letter == c) {
                    ++count;
                }
            }

            return count;
        }
    }
}
