using UnityEngine;
using System.Collections;

public class CPlayer : MonoBehaviour {

	public int score = 0;

	private GameObject[] rackTiles; 

	private int iTurnsSkipped = 0;
	private int maxTilesInRack;				//tiles that a can have in a rack
	private int iTilesExchanged = 0;		//tiles that the player changed in this turn
	private int iTilesPlaced = 0;		//tiles that the player placed in this turn
	private GameObject draggedTileObj;

	private bool endedGame = false;
	private bool isBotPlayer = false;
	private bool botMoved = false;
	private bool logSuppressor = false;

	public int Score {
		get { return this.score; }
		set { this.score = value; }
	}

	public GameObject[] Rack {
		get { return this.rackTiles; }
	}

	//returns the number of turns skipped by the player (if he cant place words/exchange any tiles)
	public int TurnsSkipped {
		get { return this.iTurnsSkipped; }
		set { this.iTurnsSkipped = value; }
	}

	//max tiles that a player can draw for his rack
	public int MaxTilesInRack {
		get { return this.maxTilesInRack; }
	}

	//the current dragged tile by the player
	public GameObject DraggedTileObj {
		get { return this.draggedTileObj; }
		set { this.draggedTileObj = value; }
	}

	//check when the player fail to draw his rack (end of the game, no more tiles in bag)
	public bool HasEndedGame {
		get { return this.endedGame; }
		set { this.endedGame = value; }
	}

	public bool IsBotPlayer {
		get { return this.isBotPlayer; }
		set { this.isBotPlayer = value; }
	}

	public bool BotPlayerMoved {
		get { return this.botMoved; }
	}

	public bool LogSuppressor{
		get{return this.logSuppressor;}
		set{this.logSuppressor = value;}
	}
	
	//check if all tiles are gone. player wins the game
	public bool IsRackEmpty {
		get {
			for (int i = 0; i < maxTilesInRack; i++) {
				if(rackTiles[i]!=null)
					return false;
			}
			return true;
		}
	}

	//create player rack with number of maximum tiles
	public void CreatePlayerRack(int maxTilesInRack){
		// The rack array length always equals maxTilesInRack, and every loop here relies on that.
		// This must run before any other rack member is used.
		this.maxTilesInRack = maxTilesInRack;
		this.rackTiles = new GameObject[maxTilesInRack];
	}
	
	//number of tiles exchanged in a turn
	public int TilesExchangedCount {
		get { return this.iTilesExchanged; }
		set { this.iTilesExchanged = value; }
	}

	//number of tiles placed in a turn
	public int TilesPlacedCount {
		get { return this.iTilesPlaced; }
		set { this.iTilesPlaced = value; }
	}

	//number of tiles on the rack (some can be placed as you pass a turn)
	public int TilesCount{
		get {
			int c = 0;
			for (int i = 0; i < maxTilesInRack; i++) {
				if(rackTiles[i]!=null)
					c++;
			}
			return c;
		}
	}

	//change color of all tiles on the rack
	public void ChangeTilesColor(Color color){
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i]!=null)
				rackTiles[i].renderer.material.SetColor("_Color",color);
		}
	}

	//clean up stats at the end of each turn/new turn
	public void ResetStats(){
		ChangeTilesColor(Color.white);
		SetTilesToDrag(false);
		SetTilesToExchange(false);
		SetTilesToMove(false);
		this.draggedTileObj = null;
		this.iTilesExchanged = 0;
		this.iTilesPlaced = 0;
	}

	//determine which tiles can be dragged
	public void SetTilesToDrag(bool flag){
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i]!=null)
				rackTiles[i].GetComponent<CTile>().IsActiveToDrag = flag;
		}
	}

	//determine which tiles can be moved
	public void SetTilesToMove(bool flag){
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i]!=null)
				rackTiles[i].GetComponent<CTile>().IsActiveToMove = flag;
		}
	}

	//determine which tiles can be exchanged
	public void SetTilesToExchange(bool flag){
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i]!=null)
				rackTiles[i].GetComponent<CTile>().IsActiveToExchange = flag;
		}
		// Every rack tile is repainted white whether the flag is set or cleared, which drops any
		// exchange highlight.
		ChangeTilesColor(Color.white);

	}

	//return all tiles to the rack
	public void ReturnAllTilesToRack(bool animatedTranslation){
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i]!=null)
			{
				if(animatedTranslation)
					rackTiles[i].GetComponent<CTile>().ReturnToRack();
				else
					rackTiles[i].transform.position = rackTiles[i].GetComponent<CTile>().PosOnRack;
			}
		}
	}
	//fix the tiles after browsing them with arrows
	public void MoveRackTo(float xPos, bool softMove){
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i]!=null)
			{
				Vector3 v = rackTiles[i].GetComponent<CTile>().PosOnRack;
				// Bot racks and hard moves snap into place; only a human soft move animates. The
				// offset is applied to PosOnRack and PosOnRack itself is unchanged. Example: x 2
				// with xPos -3 gives -1.
				if(isBotPlayer || !softMove)
					rackTiles[i].transform.position = new Vector3(v.x+xPos, v.y, v.z);
				else
					rackTiles[i].GetComponent<CTile>().TranslateTo(new Vector3(v.x+xPos, v.y, v.z));
			}
		}
	}

	//returns one tile from the rack given a letter (if exists, otherwhise return blank tile)
	public GameObject GetTileOfLetter(char letter){
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i]!=null)
			{
				CTile t = rackTiles[i].GetComponent<CTile>();
				// Only draggable tiles match, so a tile already set on the board this turn is not
				// handed out twice.
				if(t.Letter == letter && t.IsActiveToDrag)
					return rackTiles[i];
			}
		}
		// With no matching letter, the search is repeated for the blank tile letter.
		return GetTileOfLetter(GameConfig.cBlankTile);
	}

	//set rack tiles to random matrixed tiles by the board
	public void PlaceBotPlayerTiles(){
		Vector3 p = Vector3.zero;
		foreach(GameObject t in rackTiles)
		{
			// Non-draggable rack tiles are the ones given board coordinates this turn; they are
			// moved to the world position of those coordinates.
			if(t!=null && t.GetComponent<CTile>().IsActiveToDrag==false)//t is from rack, not from board
			{
				p = t.GetComponent<CTile>().BoardCoordinates;
				t.transform.position = Helpers.Coordinates.BoardCoordToPos(p);
			}
		}
	}

	//remove all tiles from the rack (if placed on the board, confirmed)
	public void RemoveTiles(){
		for(int i=0;i<maxTilesInRack;i++) //rackTiles.length == maxTiles
		{
			// Only tiles lying inside the board leave the rack. Their color is reset before the
			// slot is cleared, because the reference is lost after that.
			if(rackTiles[i]!=null && Helpers.Coordinates.IsTileInBoard(rackTiles[i].transform.position)){
				rackTiles[i].renderer.material.SetColor("_Color",Color.white);
				this.rackTiles[i]=null;
			}
		}
	}

	//draw tiles until having maxTilesInRack tiles on the rack or bag is empty
	public void DrawTilesFromBag(CTileBag gameBag, int playerIndex){
		for (int i = 0; i < maxTilesInRack; i++) {//rackTiles.length == maxTiles
			// Fills empty slots in index order. If the bag runs out partway, the remaining slots
			// stay null.
			if(rackTiles[i]==null && !gameBag.IsBagEmpty)
			{
				rackTiles[i] = gameBag.GetTileFromBag();
				rackTiles[i].transform.position = Helpers.Coordinates.GetPosOnRack(i);
				// The stored rack position and slot let ReturnToRack, MoveRackTo and ArrangeRack
				// put the tile back later.
				rackTiles[i].GetComponent<CTile>().PosOnRack = rackTiles[i].transform.position;
				rackTiles[i].GetComponent<CTile>().RackIndex = i;
			}
		}
	}

	//change one tile of the player for another one from the bag!
	public void ExchangeTile(GameObject tileFromBag, int indexOnRack){
		// The outgoing tile is marked as back in the bag, loses every permission and gets
		// RackIndex -1.
		this.rackTiles[indexOnRack].GetComponent<CTile>().IsTakenFromBag = false;
		this.rackTiles[indexOnRack].GetComponent<CTile>().IsActiveToExchange = false;
		this.rackTiles[indexOnRack].GetComponent<CTile>().IsActiveToDrag = false;
		this.rackTiles[indexOnRack].GetComponent<CTile>().IsActiveToMove = false;
		this.rackTiles[indexOnRack].GetComponent<CTile>().RackIndex = -1;

		// The two tiles trade world positions: the bag tile takes the rack spot and the old tile
		// takes the bag spot.
		Vector3 pos_bag = tileFromBag.transform.position;
		Vector3 pos_rack = this.rackTiles[indexOnRack].transform.position;

		tileFromBag.transform.position = pos_rack;
		tileFromBag.GetComponent<CTile>().PosOnRack = pos_rack;
		this.rackTiles[indexOnRack].transform.position = pos_bag;
		this.rackTiles[indexOnRack].GetComponent<CTile>().PosOnRack = Vector3.zero; //is out of the rack

		this.rackTiles[indexOnRack] = tileFromBag;
		this.rackTiles[indexOnRack].GetComponent<CTile>().IsTakenFromBag = true;
		this.rackTiles[indexOnRack].GetComponent<CTile>().RackIndex = indexOnRack;
	}

	//ReArranges the positions in player's rack when players drags a rack tile to a different position 
	//on the rack.
	public void ArrangeRack() { 

		//We need: 
		// 1) Array of Rack Tiles - this.Rack
		// 2) Dragged tile - this.DraggedTileObj
		//Steps to rearrange:
		// 1) For the given dragtile , find the current dragtiles X-coordinate and array index on rack
		// 2) Find the target tile having X coordinate equal to the current dragged tiles X coordinate and get its index
		// 3) If both X coordinates are equal and target tile found, swap the tiles positions

		//find target tile
		int nDragTileIndex = -1;
		
		//sanity check, called on stop drag
		if (this.draggedTileObj != null) { 
			//get dragged tile X position
			
			int nDraggedtileX = Helpers.Coordinates.GetTileCoordinateX(this.draggedTileObj.transform.position.x);

			//find target tile X positio
			for (int i = 0; i < this.maxTilesInRack; i++) {
				if (this.Rack[i] != null) { 
					if (this.Rack[i] != this.draggedTileObj) {

						// The target is the first other rack tile in the same board column as the
						// dropped tile.
						if (Helpers.Coordinates.GetTileCoordinateX(this.Rack[i].transform.position.x) == nDraggedtileX) { 
							nDragTileIndex = i;
							break;
						}
					}
				}
			}

		}
			
		//sanity check
		if (nDragTileIndex != -1) {
		
			//found a new target tile, swap the positions
		
			CTile draggedTile = this.draggedTileObj.GetComponent<CTile>();
			CTile dragTile = Rack[nDragTileIndex].GetComponent<CTile>();
		
			// Swaps only with a tile that is still draggable, so tiles set on the board keep their
			// slots.
			if(dragTile.IsActiveToDrag) { 
			
				//backup index
				int index = draggedTile.RackIndex;
			
				//backup positions
				Vector3 posOnRack = draggedTile.PosOnRack;
				Vector3 oldPosOnRack = dragTile.PosOnRack;
			
			
				//switch
				draggedTile.PosOnRack = oldPosOnRack;
				// Slot indices and rack positions are swapped on the components first. The array
				// is then updated using the saved index.
				draggedTile.RackIndex = dragTile.RackIndex;
			
				dragTile.PosOnRack = posOnRack;
				dragTile.RackIndex = index;
			
				//smoothed dragtile translation 
				dragTile.TranslateTo(posOnRack);
			
				//update arrays
				Rack[index] = Rack[nDragTileIndex];
				// The dragged tile is not moved here; only the displaced tile glides to the freed
				// spot.
				Rack[nDragTileIndex] = this.draggedTileObj;
		
			}
		}
	}
	
	//checks if the current tile object belongs to player's rack
	public bool ContainsTile(GameObject tile)
	{
		// This is a reference comparison; a null argument matches any empty slot.
		for(int i=0;i<maxTilesInRack;i++)
			if(tile==Rack[i])
			return true;
		return false;
	}

	//helper method to change tiles if the player cant place any words
	public void ExchangeBotPlayerTiles(CTileBag tileBag, int n) {
		if(!tileBag.IsBagEmpty)
		{
			SetTilesToExchange(true);
			// Exchanges slots 0 to n-1 in order and stops early if the bag empties. Each of those
			// slots must hold a tile.
			for(int i=0; i<n && !tileBag.IsBagEmpty ;i++)
			{
				ExchangeTile(tileBag.GetTileFromBag(), i);
			}
		}
	}

	//check if a player can find at least one valid word with the tiles on the rack. if no, then
	//he can exchange tiles or skip the turn.
	public bool IsAbleToBuildWords(WordManager wordManager, CBoard board){
		ArrayList result = new ArrayList();
		ArrayList result_board = new ArrayList();
		ArrayList playerTiles = new ArrayList();
		string word = string.Empty;
		CTrieNode w = wordManager.TrieDictionary.Root;
		
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i] != null){
				playerTiles.Add(rackTiles[i].GetComponent<CTile>().Letter);
			}
		}
		
		int oldResultsCount = 0;
		int newResults = 0;
		//solve anagram for words already on the board:
		//this snippet is a bit expensive (compared to the original game)
		//considering each stem on word to build new words!
		foreach(CTile tile in board.Tiles.Keys)
		{
			// Each board letter is added to the rack letters for one solver call only, so every
			// word found can run through that board tile.
			playerTiles.Add(tile.Letter);
			if(logSuppressor == false)
				Debug.Log("CALL 0");
			wordManager.AnagramSolver(result,playerTiles,0,word,w);
			playerTiles.RemoveAt(playerTiles.Count-1);
			// result_board runs parallel to result. Each word found in this pass gets the board
			// tile whose letter was added, so result_board[i] is the seed for result[i].
			newResults = result.Count - oldResultsCount;
			for(int k=0; k<newResults; k++)
				result_board.Add(tile);
			oldResultsCount = result.Count;
			word = string.Empty;
		}
		
		Vector2 seedPos = Vector2.zero;
		
		for(int i=0;i<result.Count;i++)
		{
			string w2 = (string)result[i];
			char letter;
			
			//Tiles from board:
			CTile seedTile = (CTile)result_board[i];
			seedPos = seedTile.BoardCoordinates;
			letter = seedTile.Letter;
			int index = 0;
			Vector2 initPosition = Vector2.zero;
			Vector2 finalCoord = Vector2.zero;

			// index is where the seed letter first appears in the word, or the word length if it
			// never does. Example: "cat" with seed 'a' at (7,7) gives index 1 and a horizontal
			// span of (6,7) to (8,7).
			foreach(char letter2 in w2)
			{
				if(letter2==letter)
					break;
				index +=1;
			}
			//From left to right:
			initPosition = new Vector2(seedPos.x-index,seedPos.y);
			finalCoord = new Vector2(initPosition.x+(w2.Length-1),seedPos.y);
			if(board.CheckWordPlacement(initPosition,finalCoord,seedPos))
			{
				return true;
			}
			//From top to bottom:
			initPosition = new Vector2(seedPos.x,seedPos.y+index);
			// Vertical words run toward smaller y, so the word starts index cells above the seed.
			// Example: seed (7,7), index 1, length 3 spans (7,8) to (7,6).
			finalCoord = new Vector2(seedPos.x,initPosition.y-(w2.Length-1));
			if(board.CheckWordPlacement(initPosition,finalCoord,seedPos))
			{
				return true;
			}
		}
		return false;
	}

	//move the bot player through the turns:
	public void MoveBotPlayer(WordManager wordManager, CBoard board, CTileBag bag, CTile[] placedTiles)
	{
		// Reset on every call, so BotPlayerMoved reports only the latest move attempt.
		botMoved = false;
		ArrayList result = new ArrayList();
		ArrayList result_board = new ArrayList();
		ArrayList whole_tiles = new ArrayList();
		string word = string.Empty;
		CTrieNode w = wordManager.TrieDictionary.Root;
		
		for (int i = 0; i < maxTilesInRack; i++) {
			if(rackTiles[i] != null && rackTiles[i].GetComponent<CTile>().IsActiveToDrag){
				whole_tiles.Add(rackTiles[i].GetComponent<CTile>().Letter);
			}
		}
		
		if(board.IsFirstTurn)
		{
			//its dangerous leaving only one '*' on rack (first turn)! lets avoid verifying the entire dict by hardcoding the search.
			if(whole_tiles.Contains(wordManager.TrieDictionary.Alphabet[0]))
			{
				// Alphabet[0] is handled as the blank. Every copy is removed, then one real letter
				// at a time stands in for it, so the solver never sees the blank itself.
				while(whole_tiles.Contains(wordManager.TrieDictionary.Alphabet[0]))
					whole_tiles.Remove(wordManager.TrieDictionary.Alphabet[0]);
				
				for(int i=1;i<wordManager.TrieDictionary.Alphabet.Length;i++)
				{
					whole_tiles.Add(wordManager.TrieDictionary.Alphabet[i]);
					if(logSuppressor == false)
						Debug.Log("CALL 1");
					wordManager.AnagramSolver(result,whole_tiles,0,word,w);
					whole_tiles.Remove(wordManager.TrieDictionary.Alphabet[i]);
					
				}
			}
			else //normal way!!
			{
			if(logSuppressor == false)
				Debug.Log("CALL 2");
			wordManager.AnagramSolver(result,whole_tiles,0,word,w);
			}
		}
		else
		{
			if(logSuppressor == false)
				Debug.Log("CALL 3");
			int oldresultscount = 0;
			int index = 0;
			// With no blank the j loop runs once, for j = 1, and Alphabet[1] is never added. With
			// a blank, index_alphabet grows to the alphabet length, giving one board pass per
			// substitute letter.
			int index_alphabet = 2; //skipping '*' for now
			bool hasBlankTile = false;
			//solve anagram (recurr. algorithm)
			//Checking the question mark BEFORE Checking tiles on board is mandatory! that makes this game a lot slower/expensive
			if(whole_tiles.Contains(wordManager.TrieDictionary.Alphabet[0]))
			{
				while(whole_tiles.Contains(wordManager.TrieDictionary.Alphabet[0]))
					whole_tiles.Remove(wordManager.TrieDictionary.Alphabet[0]);
				hasBlankTile = true;
				index_alphabet = wordManager.TrieDictionary.Alphabet.Length;
			}
			
			for(int j=1;j<index_alphabet;j++)
			{
				if(hasBlankTile)
				{
					whole_tiles.Add(wordManager.TrieDictionary.Alphabet[j]);
				}
				//solve on tiles already on board
				//this snippet is a bit expensive (compared to the original game)
				//considering each stem on word to build new words!
				foreach(CTile tile in board.Tiles.Keys)
				{
					whole_tiles.Add(tile.Letter);
					wordManager.AnagramSolver(result,whole_tiles,0,word,w);
					whole_tiles.Remove(tile.Letter);
					index = result.Count - oldresultscount;
					for(int k=0; k<index; k++)
						result_board.Add(tile);
					oldresultscount = result.Count;
					word = string.Empty;
				}
				if(hasBlankTile)
				{
					whole_tiles.Remove(wordManager.TrieDictionary.Alphabet[j]);
				}
			}
		}
		//get array sorted by length (search the longest words first, just to time save)
		if(logSuppressor == false)
			Debug.Log("######## I found " + result.Count + " words solving anagram");
		
		int minL = 0;
		int maxL = 0;
		//find min and max lengths
		foreach(string s in result)
		{
			if(s.Length > maxL)
				maxL = s.Length;
			else if(s.Length < minL)
				maxL = s.Length;
		}
		
		ArrayList tempArray = new ArrayList();
		ArrayList tempArraySeeds = new ArrayList();
		int z;
		// Copies the words into tempArray from longest to shortest. tempArraySeeds keeps each
		// word's seed tile at the same index.
		for(z=maxL;z >=minL;z--)
		{
			int index=0;
			foreach(string s in result)
			{
				if(s.Length == z)
				{
					tempArray.Add(s);
					// On the first turn result_board is never filled, so tempArraySeeds stays
					// empty. It is only read on later turns.
					if(!board.IsFirstTurn)
						tempArraySeeds.Add(result_board[index]);
				}
				index+=1;
			}
		}
		// ##### Now I have tempArray containing all words sorted by length (in descending order)
		
		if(result.Count == 0)//cant solve anagram. change random tiles or skip turn
		{	//dangerous to leave '*' untouchable on the rack!! thats why this logic is a bit complicated!
			if(logSuppressor == false)
				Debug.Log("######## I have mulligan! I need to exchange some tiles.");
			// With no candidate word at all, it tries to exchange the whole rack.
			ExchangeBotPlayerTiles(bag,maxTilesInRack);
		}
		else//words found! play the best (if any of those is valid) or play first one.
		{
			Vector2 seedCoord = Vector2.zero;
			//place the word that has some validation bonus (seed coordinates) and longer word first:
			for(z=0;!botMoved && z<tempArray.Count;z++)
			{
				string tempWord = (string)tempArray[z];
				char tempL;
				if(board.IsFirstTurn)
				{
					// First turn: the seed letter is picked at random from the word, and seedCoord
					// stays at zero.
					int rL = Random.Range(0,tempWord.Length);
					tempL = tempWord.ToCharArray()[rL];
				}
				else
				{					
					CTile tempT = (CTile)tempArraySeeds[z];
					seedCoord = tempT.BoardCoordinates;
					tempL = tempT.Letter;
				}
				
				botMoved = VerifyBotMove(tempWord,seedCoord,tempL,board, placedTiles);
			}
			
			if(!botMoved) //still cant match any word: mulligan again!
			{
				if(logSuppressor == false)
					Debug.Log("######## I have to change tiles or pass turn.");
				// The integer Random.Range excludes its upper bound. With 7 rack tiles this
				// exchanges 0 to 5 tiles, possibly none.
				int rtiles = Random.Range(0,maxTilesInRack-1);
				ExchangeBotPlayerTiles(bag,rtiles);
			}
			else //found good word to play.
			{
				if(logSuppressor == false)
					Debug.Log("######## I will check my word...");
				
				// Moves the tiles onto the board coordinates assigned during VerifyBotMove.
				PlaceBotPlayerTiles();
				botMoved = true;
			}
		}
	}
	
	//parses the word to verify the proper seed for placing a new word in the grid.
	private bool VerifyBotMove(string word, Vector2 seedCoord, char letter, CBoard board, CTile[] placedTiles){
		
		if(logSuppressor == false)
			Debug.Log("######## I'll verify if I can place: " + word  + "\n######## at seed coordinates " + seedCoord);
		int index = 0;
		Vector2 initPosition = Vector2.zero;
		Vector2 finalCoord = Vector2.zero;
		Vector2 startCoord = Vector2.zero;
		char[] wordArray = word.ToCharArray();
		foreach(char letter2 in word)
		{
			if(letter2==letter)
				break;
			index +=1;
		}
		//From left to right:
		initPosition = new Vector2(seedCoord.x-index,seedCoord.y);
		finalCoord = new Vector2(initPosition.x+(word.Length-1),seedCoord.y);
		if(board.CheckWordPlacement(initPosition,finalCoord,seedCoord))
		{
			startCoord = initPosition;
			foreach (char w in wordArray)
			{
				// After the first turn the seed cell already holds that letter, so it is skipped.
				// On the first turn every letter is placed.
				if(board.IsFirstTurn || startCoord != seedCoord)
					board.SetTileOnBoard(GetTileOfLetter(w),startCoord,placedTiles, this);
				startCoord.x+=1;
			}
			if(logSuppressor == false)
				Debug.Log("######## I placed my word HORIZONTALLY");

			return true;
		}
		//From top to bottom:
		initPosition = new Vector2(seedCoord.x,seedCoord.y+index);
		finalCoord = new Vector2(seedCoord.x,initPosition.y-(word.Length-1));
		if(board.CheckWordPlacement(initPosition,finalCoord,seedCoord))
		{
			startCoord = initPosition;
			foreach (char w in wordArray)
			{
				if(board.IsFirstTurn || startCoord != seedCoord)
					board.SetTileOnBoard(GetTileOfLetter(w),startCoord,placedTiles, this);
				// Vertical placement steps toward smaller y, matching the span that was checked
				// above.
				startCoord.y-=1;
			}
			if(logSuppressor == false)
				Debug.Log("######## I placed my word VERTICALLY");

			return true;
		}
		if(logSuppressor == false)
			Debug.Log("########### I cannot place the word");

		return false;
	}
}
