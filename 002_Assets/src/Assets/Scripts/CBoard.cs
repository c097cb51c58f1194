/*
 * Tracks the tiles of a word-game board whose coordinates are centred on (0,0), with bonus squares
 * between -7 and 7 on each axis, and judges and scores each turn. Tiles dropped during a turn go
 * through SetTileOnBoard into a temporary table and into the caller's placedTiles array, while
 * committed tiles live in a second table. Most lookups consult both tables. PlacedTilesCase reads
 * the main word and any cross words from these tables, checks them with the WordManager, adds the
 * score to the player and returns a numeric result code. AddTilesToBoard moves the temporary tiles
 * into the committed table, locks them and clears the temporary one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CBoard : MonoBehaviour {
	/// <summary>
	/// Both tables map a CTile key to the board coordinate it had when it was added: tilesPlacedHT
	/// holds committed tiles and tempTiles holds this turn's tiles. Lookups by coordinate use
	/// ContainsValue, which is a linear scan.
	/// </summary>
	private Hashtable tilesPlacedHT, tempTiles;
	/// <summary>
	/// The four bonus tables are read only for key presence, and their string values are never
	/// used. Keys are Vector2, so a lookup matches only when x and y are exactly equal.
	/// </summary>
	private Hashtable doubleLetterHT;
	private Hashtable tripleLetterHT;
	private Hashtable doubleWordHT;
	private Hashtable tripleWordHT;
	/// <summary>
	/// Set true in Start and changed only through the IsFirstTurn setter; PlacedTilesCase and
	/// CheckWordPlacement relax their rules while it is true.
	/// </summary>
	private bool isFirstTurn;
	
	void Start() {
		this.isFirstTurn = true;
		this.tilesPlacedHT = new Hashtable(225);
		this.tempTiles = new Hashtable();
		this.doubleLetterHT = new Hashtable();
		doubleLetterHT.Add(new Vector2(1, 1), "2xLS");
		doubleLetterHT.Add(new Vector2(5, 1), "2xLS");
		doubleLetterHT.Add(new Vector2(1, 5), "2xLS");
		doubleLetterHT.Add(new Vector2(4, 7), "2xLS");
		doubleLetterHT.Add(new Vector2(7, 4), "2xLS");
		doubleLetterHT.Add(new Vector2(0, 4), "2xLS");
		doubleLetterHT.Add(new Vector2(-1, 1), "2xLS");
		doubleLetterHT.Add(new Vector2(-5, 1), "2xLS");
		doubleLetterHT.Add(new Vector2(-1, 5), "2xLS");
		doubleLetterHT.Add(new Vector2(-4, 7), "2xLS");
		doubleLetterHT.Add(new Vector2(-7, 4), "2xLS");
		doubleLetterHT.Add(new Vector2(-4, 0), "2xLS");
		doubleLetterHT.Add(new Vector2(-1, -1), "2xLS");
		doubleLetterHT.Add(new Vector2(-5, -1), "2xLS");
		doubleLetterHT.Add(new Vector2(-1, -5), "2xLS");
		doubleLetterHT.Add(new Vector2(-4, -7), "2xLS");
		doubleLetterHT.Add(new Vector2(-7, -4), "2xLS");
		doubleLetterHT.Add(new Vector2(0, -4), "2xLS");
		doubleLetterHT.Add(new Vector2(1, -1), "2xLS");
		doubleLetterHT.Add(new Vector2(5, -1), "2xLS");
		doubleLetterHT.Add(new Vector2(1, -5), "2xLS");
		doubleLetterHT.Add(new Vector2(4, -7), "2xLS");
		doubleLetterHT.Add(new Vector2(7, -4), "2xLS");
		
		this.tripleLetterHT = new Hashtable();
		tripleLetterHT.Add(new Vector2(2, 2), "3xLS");
		tripleLetterHT.Add(new Vector2(6, 2), "3xLS");
		tripleLetterHT.Add(new Vector2(2, 6), "3xLS");
		tripleLetterHT.Add(new Vector2(-2, 2), "3xLS");
		tripleLetterHT.Add(new Vector2(-6, 2), "3xLS");
		tripleLetterHT.Add(new Vector2(-2, 6), "3xLS");
		tripleLetterHT.Add(new Vector2(-2, -2), "3xLS");
		tripleLetterHT.Add(new Vector2(-6, -2), "3xLS");
		tripleLetterHT.Add(new Vector2(-2, -6), "3xLS");
		tripleLetterHT.Add(new Vector2(2, -2), "3xLS");
		tripleLetterHT.Add(new Vector2(6, -2), "3xLS");
		tripleLetterHT.Add(new Vector2(2, -6), "3xLS");
		
		this.doubleWordHT = new Hashtable();
		// (0,0) is also the square that PlacedTilesCase requires a tile on during the first turn.
		doubleWordHT.Add(new Vector2(0, 0), "2xWS");
		doubleWordHT.Add(new Vector2(3, 3), "2xWS");
		doubleWordHT.Add(new Vector2(4, 4), "2xWS");
		doubleWordHT.Add(new Vector2(5, 5), "2xWS");
		doubleWordHT.Add(new Vector2(6, 6), "2xWS");
		doubleWordHT.Add(new Vector2(-3, 3), "2xWS");
		doubleWordHT.Add(new Vector2(-4, 4), "2xWS");
		doubleWordHT.Add(new Vector2(-5, 5), "2xWS");
		doubleWordHT.Add(new Vector2(-6, 6), "2xWS");
		doubleWordHT.Add(new Vector2(3, -3), "2xWS");
		doubleWordHT.Add(new Vector2(4, -4), "2xWS");
		doubleWordHT.Add(new Vector2(5, -5), "2xWS");
		doubleWordHT.Add(new Vector2(6, -6), "2xWS");
		doubleWordHT.Add(new Vector2(-3, -3), "2xWS");
		doubleWordHT.Add(new Vector2(-4, -4), "2xWS");
		doubleWordHT.Add(new Vector2(-5, -5), "2xWS");
		doubleWordHT.Add(new Vector2(-6, -6), "2xWS");
		
		this.tripleWordHT = new Hashtable();
		tripleWordHT.Add(new Vector2(-7, 7), "3xWS");
		tripleWordHT.Add(new Vector2(0, 7), "3xWS");
		tripleWordHT.Add(new Vector2(7, 7), "3xWS");
		tripleWordHT.Add(new Vector2(-7, 0), "3xWS");
		tripleWordHT.Add(new Vector2(7, 0), "3xWS");
		tripleWordHT.Add(new Vector2(-7, -7), "3xWS");
		tripleWordHT.Add(new Vector2(0, -7), "3xWS");
		tripleWordHT.Add(new Vector2(7, -7), "3xWS");
	}
	
	public bool IsFirstTurn {
		get { return this.isFirstTurn; }
		set { this.isFirstTurn = value; }
	}
	
	public Hashtable Tiles {
		get { return this.tilesPlacedHT; }
	}
	
	/// <summary>
	/// True if either a committed tile or a current-turn tile sits at the coordinate. The neighbour
	/// checks and the word-extension loops all go through this, so temporary tiles count as
	/// occupied.
	/// </summary>
	public bool ContainsTileAt(Vector2 boardCoordinates) {
		return this.ContainsPlacedTileAt(boardCoordinates) || this.ContainsTempTileAt(boardCoordinates);
	}
	
	public bool ContainsPlacedTileAt(Vector2 boardCoordinates) {
		// Matches the coordinate stored when the tile was added, not the tile's current
		// BoardCoordinates.
		if (this.tilesPlacedHT.ContainsValue(boardCoordinates))
			return true;
		else
			return false;
	}
	
	public bool ContainsTempTileAt(Vector2 boardCoordinates) {
		if (this.tempTiles.ContainsValue(boardCoordinates))
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Searches committed tiles before temporary ones and returns null when the square is empty.
	/// Unlike ContainsTileAt, it compares each tile's current BoardCoordinates.
	/// </summary>
	public CTile GetTileAt(Vector2 boardCoordinates) {
		foreach (CTile tile in this.tilesPlacedHT.Keys) {
			if (tile.BoardCoordinates == boardCoordinates)
				return tile;
		}
		
		foreach (CTile tile in this.tempTiles.Keys) {
			if (tile.BoardCoordinates == boardCoordinates)
				return tile;
		}
		
		return null;
	}
	
	/// <summary>
	/// Only committed tiles count, so a tile placed this turn that has not gone through
	/// AddTilesToBoard gives false.
	/// </summary>
	public bool Contains(CTile tile) {
		return this.tilesPlacedHT.ContainsKey(tile);
	}
	
	/// <summary>
	/// Locks every temporary tile against dragging and moving and moves it into the committed
	/// table. Clearing comes after the loop because the loop enumerates tempTiles.
	/// </summary>
	public void AddTilesToBoard() {
		foreach (CTile tile in this.tempTiles.Keys) {
			tile.IsActiveToDrag = false;
			tile.IsActiveToMove = false;
			AddTile(tile);
		}
		this.ClearTempTiles();
	}
	
	public void AddTile(CTile tile) {
		// Remove collision
		Object.Destroy(tile.GetComponent<BoxCollider>());
		// Hashtable.Add throws if the tile is already a key, so a tile may be committed only once.
		this.tilesPlacedHT.Add(tile, tile.BoardCoordinates);
	}
	
	public void RemoveTempTile(CTile tile) {
		if (this.tempTiles.ContainsKey(tile)) {
			this.tempTiles.Remove(tile);
		}
	}
	
	public void ClearTempTiles() {
		this.tempTiles.Clear();
	}
	
	/// <summary>
	/// Returns 2, 3 or, with no bonus, 1. Word bonuses are not looked at here: (2,2) gives 3, but
	/// (3,3) gives 1.
	/// </summary>
	public int GetLetterMult(Vector2 tilesCoord) {
		if (this.doubleLetterHT.ContainsKey(tilesCoord))
			return 2;
		else if (this.tripleLetterHT.ContainsKey(tilesCoord))
			return 3;
		else
			return 1;
	}
	
	/// <summary>
	/// Multiplies the bonuses of every non-null entry over the whole array length, not only the
	/// tiles counted by the player, checking triple before double. Example: tiles on (3,3) and
	/// (7,7) give 2 × 3 = 6.
	/// </summary>
	public int GetWordMult(CTile[] placedTiles) {
		int mult = 1;
		for (int i = 0; i < placedTiles.Length; i++) {
			if (placedTiles[i] != null) {
				if (this.tripleWordHT.ContainsKey(placedTiles[i].BoardCoordinates))
					mult *= 3;
				else if (this.doubleWordHT.ContainsKey(placedTiles[i].BoardCoordinates))
					mult *= 2;
			}
		}
		return mult;
	}
	
	/// <summary>
	/// Requires a neighbour on both axes: at least one left or right and at least one above or
	/// below.
	/// </summary>
	public bool CheckForAdjacentTiles(Vector2 tileCoordinates) {
		if (this.CheckForAdjacentLR(tileCoordinates) && this.CheckForAdjacentUD(tileCoordinates))
			return true;
		else
			return false;
	}
	
	public bool CheckForAdjacentLR(Vector2 tileCoordinates) {
		// Coordinates are truncated to int before the neighbours are built, and both committed and
		// temporary tiles count.
		int col = (int)tileCoordinates.x;
		int row = (int)tileCoordinates.y;
		if (this.ContainsTileAt(new Vector2(col - 1, row)) || this.ContainsTileAt(new Vector2(col + 1, row)))
			return true;
		else
			return false;
	}
	
	public bool CheckForAdjacentUD(Vector2 tileCoordinates) {
		int col = (int)tileCoordinates.x;
		int row = (int)tileCoordinates.y;
		if (this.ContainsTileAt(new Vector2(col, row + 1)) || this.ContainsTileAt(new Vector2(col, row - 1)))
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// A tile that is still draggable is on its first drop this turn. It is switched to movable and
	/// stored in placedTiles at the player's TilesPlacedCount, which then grows by one; a tile
	/// moved again keeps its slot. placedTiles must have room at that index.
	/// </summary>
	public void SetTileOnBoard(GameObject gameTile, Vector2 coord, CTile[] placedTiles, CPlayer player) {
		CTile tile = gameTile.GetComponent<CTile>();
		tile.BoardCoordinates = coord;
		if (tile.IsActiveToDrag) {
			tile.IsActiveToDrag = false;
			tile.IsActiveToMove = true;
			placedTiles[player.TilesPlacedCount] = tile;
			player.TilesPlacedCount++;
		}
		// The tile goes into tempTiles only if no temporary tile already holds these coordinates.
		if (!this.ContainsTempTileAt(tile.BoardCoordinates)) {
			this.tempTiles.Add(tile, tile.BoardCoordinates);
		}
	}
	
	/// <summary>
	/// Judges this turn's tiles and returns a code: 1 when they are not in one line, 2 when the
	/// word has a gap, 3 when the first turn misses (0,0), 4 when nothing joins existing tiles, 5
	/// when a cross word is not found, 6 when the main word is not found, and 0 after adding the
	/// score. It reads placedTiles[0] unconditionally, so at least one tile must be placed. It
	/// neither commits tiles nor changes IsFirstTurn.
	/// </summary>
	public int PlacedTilesCase(CTile[] placedTiles, CPlayer player, WordManager wordManager) {
		string wordPlaced = string.Empty;
		// setX true means the tiles share x and the word runs along y, from the highest y (y1)
		// down to the lowest (y2). Otherwise it runs along x from x1 (lowest) to x2 (highest). All
		// four bounds start at the first placed tile.
		bool setX = false;
		
		int wordIndex = 0;
		int x1 = (int)placedTiles[wordIndex].BoardCoordinates.x;
		int x2 = (int)placedTiles[wordIndex].BoardCoordinates.x;
		int y1 = (int)placedTiles[wordIndex].BoardCoordinates.y;
		int y2 = (int)placedTiles[wordIndex].BoardCoordinates.y;

		// A lone tile with a neighbour above or below is read vertically; otherwise it is read
		// horizontally.
		if (player.TilesPlacedCount == 1 && this.CheckForAdjacentUD(new Vector2(x1, y1)))
			setX = true;
		
		// Each consecutive pair must share x or y, or the result is code 1. The first pair fixes
		// the direction and later pairs must keep it. Example: (2,0), (4,0), (3,0) share y and
		// give x1 = 2, x2 = 4.
		for (int i = 0; i < player.TilesPlacedCount - 1; i++) {
			if (placedTiles[i].BoardCoordinates.x == placedTiles[i + 1].BoardCoordinates.x && (i == 0 || setX)) {
				if (y1 < placedTiles[i + 1].BoardCoordinates.y)
					y1 = (int)placedTiles[i + 1].BoardCoordinates.y;
				else if (y2 > placedTiles[i + 1].BoardCoordinates.y)
					y2 = (int)placedTiles[i + 1].BoardCoordinates.y;
				setX = true;
			} else if (placedTiles[i].BoardCoordinates.y == placedTiles[i + 1].BoardCoordinates.y && (i == 0 || !setX)) {
				if (x1 > placedTiles[i + 1].BoardCoordinates.x)
					x1 = (int)placedTiles[i + 1].BoardCoordinates.x;
				else if (x2 < placedTiles[i + 1].BoardCoordinates.x)
					x2 = (int)placedTiles[i + 1].BoardCoordinates.x;
				setX = false;
			} else {
				return 1;
			}
		}
		
		bool left = false, top = false, mid = false;
		bool setLeft = true, setRight = true;
		// Grows both ends over contiguous occupied squares until an empty square stops each side.
		// Example: new tiles at x 0..1 beside existing ones at -2..-1 end with x1 = -2.
		while (setLeft || setRight) {
			if (setX) {
				if (this.ContainsTileAt(new Vector2(x1, y1 + 1))) {
					y1 = y1 + 1;
				} else {
					setLeft = false;
				}
				
				if (this.ContainsTileAt(new Vector2(x1, y2 - 1))) {
					y2 = y2 - 1;
				} else {
					setRight = false;
				}
			} else {
				if (this.ContainsTileAt(new Vector2(x1 - 1, y1))) {
					x1 = x1 - 1;
				} else {
					setLeft = false;
				}
				
				if (this.ContainsTileAt(new Vector2(x2 + 1, y1))) {
					x2 = x2 + 1;
				} else {
					setRight = false;
				}
			}
		}
		
		int col = x1;
		int row = y1;
		Vector2 coord = Vector2.zero;

		int ySum = 0;
		int xSum = 0;
		int tilesCounter;
		// The word length is the inclusive span, so x1 = -2 and x2 = 2 give 5 squares.
		if (setX)
			tilesCounter = Mathf.Abs(y1 - y2) + 1;
		else
			tilesCounter = Mathf.Abs(x1 - x2) + 1;

		Debug.Log("Tiles in the word = " + tilesCounter);
		// Walks the squares in reading order: the fixed coordinate stays at x1 or y1 while the
		// other advances.
		for (int j = 0; j < tilesCounter; j++) {
			bool isAvailable = true;
			
			if (setX)
				row = y1 - j;
			else
				col = x1 + j;
			
			// A square covered by this turn's tile adds its letter but not its value here;
			// GetScoreOfPlacedTiles scores those tiles with their letter bonuses.
			for (int i = 0; i < player.TilesPlacedCount; i++) {
				coord = new Vector2(col, row);
				if (placedTiles[i].BoardCoordinates == coord) {
					isAvailable = false;
					wordPlaced += placedTiles[i].Letter.ToString();
				}
			}
			
			if (isAvailable) {
				// Otherwise a committed tile must fill the square. Its letter is appended and its
				// plain value goes to xSum. left, top and mid record whether that tile was the
				// first, last or an inner square of the word.
				foreach (CTile tile in this.Tiles.Keys) {
					if (tile.BoardCoordinates == new Vector2(col, row)) {
						wordPlaced += tile.Letter.ToString();
						xSum += tile.Value;
						isAvailable = false;
						if (j == 0 && this.ContainsPlacedTileAt(coord)) {
							left = true;
						} else if (j == tilesCounter - 1 && this.ContainsPlacedTileAt(coord)) {
							top = true;
						} else {
							mid = true;
						}
					}
				}
				
				// A square filled by neither kind of tile is a gap, which gives code 2.
				if (isAvailable)
					return 2;
			}
		}

		// On the first turn, one placed tile must sit on (0,0), or the result is code 3.
		if (this.IsFirstTurn) {
			bool found = false;
			for (int i = 0; i < player.TilesPlacedCount; i++) {
				if (placedTiles[i].BoardCoordinates == Vector2.zero)
					found = true;
			}
			if (!found)
				return 3;
		}

		string wordMain = string.Empty;
		// idBlank records the placedTiles indices of blank tiles so they can be reset on failure.
		// The word from GetWord is used only if SearchWord finds it. Each blank position i in the
		// string then maps back to its square (x1 + i or y1 - i), and that tile takes the letter
		// at i.
		int tileBlankCount = Helpers.Texts.CountChar(wordPlaced, GameConfig.cBlankTile);
		int[] idBlank = new int[tileBlankCount];
		char[] oldArray = wordPlaced.ToCharArray();
		if (wordPlaced.Contains(GameConfig.cBlankTile.ToString())) {
			int tempIndex = 0;
			for (int i = 0; i < player.TilesPlacedCount; i++) {
				if (placedTiles[i].Letter == GameConfig.cBlankTile) {
					idBlank[tempIndex] = i;
					tempIndex++;
				}
			}
			
			wordMain = wordManager.GetWord(wordPlaced);
			if (wordManager.SearchWord(wordMain)) {
				// Change letters of the blank tiles in the placed tiles array
				char[] resolvedWord = wordMain.ToCharArray();
				for (int i = 0; i < oldArray.Length; i++) {
					if (oldArray[i] == GameConfig.cBlankTile) {
						this.GetTileAt(setX ? new Vector2(x1, y1 - i) : new Vector2(x1 + i, y1)).ChangeLetter(resolvedWord[i]);
					}
				}
				// wordPlaced then carries real letters for the later checks. If the lookup fails,
				// it keeps the blank character.
				wordPlaced = wordMain;
			}
		}

		bool calculatedScore = false;
		// A placed tile with neighbours across the main word's direction forms a cross word. The
		// loops step one past each end onto an empty square, and GetTileAt returns null there, so
		// those squares are skipped. Every tile in the cross word, old or new, adds its plain
		// value to ySum.
		for (int i = 0; i < player.TilesPlacedCount; i++) {
			wordMain = string.Empty;
			if (setX) {
				if (this.CheckForAdjacentLR(placedTiles[i].BoardCoordinates)) {
					// x1 and x2 are reused for the cross word because the main word has already
					// been read.
					x1 = (int)placedTiles[i].BoardCoordinates.x;
					x2 = (int)placedTiles[i].BoardCoordinates.x;
					
					// Left
					while (this.ContainsTileAt(new Vector2(x1, placedTiles[i].BoardCoordinates.y))) {
						x1--;
					}
					// Right
					while (this.ContainsTileAt(new Vector2(x2, placedTiles[i].BoardCoordinates.y))) {
						x2++;
					}
					
					for (int j = x1; j <= x2; j++) {
						CTile tileAdjacent = this.GetTileAt(new Vector2(j, placedTiles[i].BoardCoordinates.y));
						if (tileAdjacent != null) {
							wordMain += tileAdjacent.Letter.ToString();
							ySum += tileAdjacent.Value;
						}
					}
					
					if (wordManager.SearchWord(wordMain)) {
						Debug.Log("Scoring word: " + wordMain);
						calculatedScore = true;
					} else {
						// Change letter back to blank
						for (int j = 0; j < tileBlankCount; j++) {
							placedTiles[idBlank[j]].ChangeLetter(GameConfig.cBlankTile);
						}
						// An unknown cross word resets every blank of this turn to the blank
						// character and returns 5. The same reset happens before code 4.
						return 5;
					}
				}
			} else {
				// For a horizontal main word, the cross word runs vertically and is read from the
				// top (y1) down, the same order as vertical main words.
				if (this.CheckForAdjacentUD(placedTiles[i].BoardCoordinates)) {
					y1 = (int)placedTiles[i].BoardCoordinates.y;
					y2 = (int)placedTiles[i].BoardCoordinates.y;
					
					// Top
					while (this.ContainsTileAt(new Vector2(placedTiles[i].BoardCoordinates.x, y1))) {
						y1++;
					}
					// Bottom
					while (this.ContainsTileAt(new Vector2(placedTiles[i].BoardCoordinates.x, y2))) {
						y2--;
					}
					
					for (int j = y1; j >= y2; j--) {
						CTile tileAdjacent = this.GetTileAt(new Vector2(placedTiles[i].BoardCoordinates.x, j));
						if (tileAdjacent != null) {
							wordMain += tileAdjacent.Letter.ToString();
							ySum += tileAdjacent.Value;
						}
					}
					
					if (wordManager.SearchWord(wordMain)) {
						Debug.Log("Scoring word: " + wordMain);
						calculatedScore = true;
					}
					else {
						// Change letter back to blank
						for (int j = 0; j < tileBlankCount; j++) {
							placedTiles[idBlank[j]].ChangeLetter(GameConfig.cBlankTile);
						}
						return 5;
					}
				}
			}
		}

		// After the first turn, a move that forms no cross word must include a committed tile
		// somewhere in the main word, shown by left, mid or top; otherwise it returns code 4.
		if (!this.IsFirstTurn && !calculatedScore) {
			Debug.Log("PRE: " + left + " / MIDDLE: " + mid + " / POST: " + top);
			if (!left && !mid && !top) {
				// Change letter back to blank
				for (int j = 0; j < tileBlankCount; j++) {
					placedTiles[idBlank[j]].ChangeLetter(GameConfig.cBlankTile);
				}
				return 4;
			}
		}

		// The score is the placed-tile score with letter and word bonuses applied on top of xSum,
		// plus the cross-word total ySum with no multiplier, plus 20 when the word equals
		// GameConfig.secretWord. TurnsSkipped resets to 0.
		if (wordManager.SearchWord(wordPlaced)) {
			Debug.Log("Scoring main word: " + wordPlaced);
			player.Score += this.GetScoreOfPlacedTiles(xSum, player.TilesPlacedCount, player.MaxTilesInRack, placedTiles);
			player.Score += ySum;
			if (wordPlaced == GameConfig.secretWord)
				player.Score += 20;
			player.TurnsSkipped = 0;
		} else {
			Debug.Log("Word: " + wordPlaced + " not found in dictionary");
			// Case 6
			return 6;
		}

		// Case 0: Successful. Turn Over
		return 0;
	}

	/// <summary>
	/// Both ends must be on the board. Outside the first turn, the line must be horizontal (same y,
	/// seed with no left or right neighbour) or vertical (same x, seed with no upper or lower
	/// neighbour). The squares just past each end must be empty, and every square other than the
	/// seed must be empty with no neighbours across the line.
	/// </summary>
	public bool CheckWordPlacement(Vector2 startCoord, Vector2 endCoord, Vector2 seedCoord) {
		if (Helpers.Coordinates.IsTileInBoard(startCoord) && Helpers.Coordinates.IsTileInBoard(endCoord)) {
			Vector2 tempCoord = Vector2.zero;
			float xStart = 0, xEnd = 0;
			
			// First Turn
			if (this.IsFirstTurn) {
				return true;
			}
			
			// Placement Direction
			if (startCoord.y == endCoord.y && !this.CheckForAdjacentLR(seedCoord)) {
				// X
				
				xStart = startCoord.x;
				xEnd = endCoord.x;
				if (this.ContainsTileAt(new Vector2(xStart - 1, seedCoord.y)) || this.ContainsTileAt(new Vector2(xEnd + 1, seedCoord.y)))
					return false;
				
				tempCoord.y = seedCoord.y; // Y stays the same
				
				// Horizontal words run from lower to higher x. Example: start (-1,3), end (2,3),
				// seed (0,3) needs (-2,3) and (3,3) empty, and x = -1, 1, 2 on row 3 empty with
				// nothing above or below.
				for (; xStart <= xEnd; xStart++) {
					tempCoord.x = xStart;
					if (tempCoord != seedCoord) {
						if (this.ContainsTileAt(tempCoord) || this.CheckForAdjacentUD(tempCoord)) {
							return false;
						}
					}
				}
				
			} else if (startCoord.x == endCoord.x && !this.CheckForAdjacentUD(seedCoord)) {
				// Y Same
				xStart = startCoord.y;
				xEnd = endCoord.y;
				
				if (this.ContainsTileAt(new Vector2(seedCoord.x, xStart + 1)) || this.ContainsTileAt(new Vector2(seedCoord.x, xEnd - 1)))
					return false;
				
				tempCoord.x = seedCoord.x; // X stays the same
				
				for (; xStart >= xEnd; xStart--) {
					tempCoord.y = xStart;
					if (tempCoord != seedCoord) {
						if (this.ContainsTileAt(tempCoord) || this.CheckForAdjacentLR(tempCoord)) {
							return false;
						}
					}
				}
			} else {
				return false;
			}
			return true;
		}
		return false;
	}
	
	/** Score Methods **/
	private int GetScoreOfPlacedTiles(int iLetterScore, int iPlacedTiles, int maxTilesInRack, CTile[] placedTiles) {
		int iOther = 1;
		int iWord = 1;
		int iScoreSub = 0;
		int iScoreBonus = 0;
		
		// Tile Multipliers
		for (int i = 0; i < iPlacedTiles; i++) {
			iOther = this.GetLetterMult(placedTiles[i].BoardCoordinates);
			iScoreSub += (placedTiles[i].Value * iOther);
		}
		// Word Multipliers
		iWord = this.GetWordMult(placedTiles);
		
		// Check bonus
		if (iPlacedTiles == maxTilesInRack) {
			iScoreBonus = 50;
		}
		return (iScoreSub + iLetterScore) * iWord + iScoreBonus;
	}
}
