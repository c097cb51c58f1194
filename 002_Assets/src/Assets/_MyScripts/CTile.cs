using UnityEngine;

public class CTile : MonoBehaviour {
	private int	iTileValue = 0;
	private char cTileLetter;
	private int iRackIndex = -1;
	private float fKt = 5;
	private bool bTakenFromBag = false;
	private bool bActiveToDrag = false;
	private bool bActiveToMove = false;
	private bool bActiveToExchange = false;
	private bool bAnimateTile = false;
	private GameObject gameBoard;
	private CBoard board;
	
	private Vector3 posOnRack = Vector3.zero;
	private Vector3 posToTranslate = Vector3.zero;
	private Vector2 boardCoordinates = Vector2.zero;

	void Start(){
		// The scene must contain an object named "Board" with a CBoard; OnMouseDrag uses it.
		gameBoard = GameObject.Find("Board");
		board = gameBoard.GetComponent<CBoard>();
	}

	//tile value when computing level
	public int Value {
		get { return this.iTileValue; }
		set { this.iTileValue = value; }
	}
		
	//tile letter - what is drawn on the grid
	public char Letter {
		get { return this.cTileLetter; }
		set { this.cTileLetter = value; }
	}

	//the index of the tile on the rack: -1 = not on rack
	public int RackIndex {
		get { return this.iRackIndex; }
		set { this.iRackIndex = value; }
	}

	//speed of the animated translations
	public float TranslationCoefficient{
		get { return this.fKt; }
		set { this.fKt = value; }
	}

	//is on the rack? So player doesnt need to draw it on the start of each turn
	public bool IsTakenFromBag{
		get { return this.bTakenFromBag; }
		set { this.bTakenFromBag = value; }
	}
	
	//player can permute tiles on the rack
	public bool IsActiveToDrag{
		get { return this.bActiveToDrag; }
		set { this.bActiveToDrag = value; }
	}

	//player can put a tile on the board
	public bool IsActiveToMove{
		get { return this.bActiveToMove; }
		set { this.bActiveToMove = value; }
	}

	//player can exchange a tile 
	public bool IsActiveToExchange {
		get {
			// Exchangeable only while flagged and sitting at its rack position, so a tile lifted
			// off the rack cannot be exchanged.
			if(this.bActiveToExchange)
				if(transform.position == posOnRack)
					return true;
			return false;}
		set { this.bActiveToExchange = value; }
	}

	//while its translating, disable actions
	public bool IsAnimated{
		get { return this.bAnimateTile; }
	}

	//original position on rack. if belongs to rack
	public Vector3 PosOnRack{
		get { return this.posOnRack; }
		set { this.posOnRack = value; }
	}

	//placed tile board/grid coordinates (X,Y). When placed on board, used to connect, compose and count score of words
	public Vector2 BoardCoordinates {
		get { return this.boardCoordinates; }
		set { this.boardCoordinates = value; }
	}
	
	//request the tile to be translated to its original position
	public void ReturnToRack() {
		bAnimateTile = true;
		posToTranslate = posOnRack;
	}

	//set tile attributes - letter and value
	public void SetValues(char letter, int points){
		iTileValue = points;
		cTileLetter = letter;
	}
	
	//tile smoothly translations controlled by Lerp and Deltatime.
	public void TranslateTo(Vector3 newPos){
		bAnimateTile = true;
		posToTranslate = newPos;
	}

	//change the letter of the tile and the text drawn on it
	public void ChangeLetter(char c){
		cTileLetter = c;
		transform.Find("letter").GetComponent <TextMesh>().text = c.ToString().ToUpper();
	}
	void Update () {
		//tile translation request received. let it be animated
		if(bAnimateTile)
		{	//lerp + deltaTime
			// Each frame covers deltaTime*fKt of the remaining distance. For example 0.02 s * 5
			// covers 10%. Unity's Vector3 == is approximate, so the animation ends once the tile
			// is close enough.
			transform.position = Vector3.Lerp(transform.position,posToTranslate, Time.deltaTime * fKt);
			if(transform.position == posToTranslate)
				bAnimateTile = false; // end translation
		}
	}
	
	//drag event.
	void OnMouseDrag(){
		//while translating, dont let player drag the tile
		if(bAnimateTile)
		{
			// Starting a drag ends any running animation by jumping straight to its target.
			transform.position = posToTranslate;
			bAnimateTile = false;
		}
		if(bActiveToDrag || bActiveToMove){
			//proportional conversion
			Vector3 scrPos = Camera.main.WorldToScreenPoint(transform.position);
			Vector3 crtScrPos = new Vector3(Input.mousePosition.x,Input.mousePosition.y,scrPos.z);
			Vector3 wPos = Camera.main.ScreenToWorldPoint(crtScrPos);
			//if player is dragging it on the grid, allow random positions hooked by cells that are empty!
			//if player is dragging it over its rack, allow random positions as well.
			if(Helpers.Coordinates.IsTileInBoard(wPos))
			{
				// On the board the tile snaps only to an empty cell. Over an occupied cell it
				// stays put and boardCoordinates keeps the last free cell.
				if(!board.ContainsTileAt(Helpers.Coordinates.PosToBoardCoord(wPos)))
				{
					transform.position = Helpers.Coordinates.WorldToBlockPosition(wPos);
					boardCoordinates = Helpers.Coordinates.PosToBoardCoord(transform.position);
				}
			}
			else
			{
				transform.position = wPos;
			}
		}
	}
	
	//no longer being dragged. if not on the board, the tile goes back to its position on the rack.
	void OnMouseUp(){
		if(bActiveToDrag || bActiveToMove){
			// Dropped off the board, the tile glides back to posOnRack.
			if(!Helpers.Coordinates.IsTileInBoard(transform.position))
				ReturnToRack();
		}
	}
}
