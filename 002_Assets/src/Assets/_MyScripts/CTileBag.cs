using UnityEngine;
using System.Xml;
using System.IO;

public class CTileBag : MonoBehaviour {
	public GameObject tilePrefab;
	private GameObject[] tiles; //the whole set of tiles
	private int maxTiles;
	public Color whiteTileTextColor = Color.blue;

	//check if the bag still has tiles left.
	public bool IsBagEmpty {
		get {
			for (int i = 0; i < maxTiles; i++) {
				// The bag counts as empty once every tile is taken; a tile given back by an
				// exchange counts as in the bag again.
				if(!tiles[i].GetComponent<CTile>().IsTakenFromBag)
					return false;
			}
			return true;
		}
	}

	public GameObject[] Tiles {
		get { return this.tiles; }
	}

	//read alfXX.xml file to draw the bag!
	public void CreateSet(char[] alphabet){
		maxTiles = GameConfig.maxTiles; //total number of tiles in the set
		tiles = new GameObject[maxTiles];
		int count = 0;
		int j = 0;
		int alph = 0;
		int t = 0;
		int tilesFromBag = 0;
		Vector3 refPoint = tilePrefab.transform.position;
		char cl = GameConfig.cBlankTile;
		XmlTextReader textReader = new XmlTextReader(new StringReader(TextAssets.alfen.text));
		//Read the text assets, for the specifica language
		if(GameConfig.lang=="de")
		{
			textReader = Helpers.Texts.GetReader(TextAssets.alfde);
		}
		if(GameConfig.lang=="en")
		{
			textReader = Helpers.Texts.GetReader(TextAssets.alfen);
		}
		if(GameConfig.lang=="es")
		{
			textReader = Helpers.Texts.GetReader(TextAssets.alfes);
		}
		if(GameConfig.lang=="fr")
		{
			textReader = Helpers.Texts.GetReader(TextAssets.alffr);
		}
		if(GameConfig.lang=="it")
		{
			textReader = Helpers.Texts.GetReader(TextAssets.alfit);
		}
		if(GameConfig.lang=="jp")
		{
			textReader = Helpers.Texts.GetReader(TextAssets.alfjp);
		}
		if(GameConfig.lang=="pt")
		{
			textReader = Helpers.Texts.GetReader(TextAssets.alfpt);
		}
		while (textReader.Read()) 
		{			
			if(textReader.IsStartElement("tile"))
			{
				// Each tile element creates count copies of one letter and value. The copies go in
				// one row: count sets X and tilesFromBag sets the row depth.
				alph = System.Convert.ToInt16(textReader.GetAttribute("count")); 
				count =0;
				for(int i=0;i<alph;i++)
				{
					cl = System.Convert.ToChar(textReader.GetAttribute("letter"));
					j = System.Convert.ToInt16(textReader.GetAttribute("value"));
					// tiles[t] goes out of range if the XML counts add up to more than
					// GameConfig.maxTiles.
					tiles[t] = CreateBagTile(count,tilesFromBag,refPoint,cl,j);
					t++;
					count++;
				}
				tilesFromBag++;
			}
		}
		Debug.Log(t.ToString() + " tiles created from XML file");
	}
	
	//instantiate each tile with its value, letter char, and display in 3D space!
	private GameObject CreateBagTile(int posX, int posZ, Vector3 wPos, char cLetter, int iValue)
	{
		// Example with tile size s: the third copy (posX 2) of the second element (posZ 1) lands
		// at x = -15 + 2s, z = -s.
		Vector3 p = new Vector3(-15f + posX*GameConfig.tileSize, wPos.y, 0f - posZ*GameConfig.tileSize);
		GameObject o = (GameObject)Instantiate(tilePrefab,p, Quaternion.identity);
		o.AddComponent("CTile");
		o.transform.parent = this.transform;
		o.GetComponent<CTile>().SetValues(cLetter,iValue);
		o.transform.Find("letter").GetComponent <TextMesh>().text = o.GetComponent<CTile>().Letter.ToString().ToUpper();
		o.transform.Find("value").GetComponent <TextMesh>().text = o.GetComponent<CTile>().Value.ToString();
		if(cLetter == GameConfig.cBlankTile)
			o.transform.Find("letter").GetComponent<MeshRenderer>().material.color = whiteTileTextColor;
		return o;
	}

	//drawing a random tile (serial, no pseudo-randomization yet)
	public GameObject GetTileFromBag(){ 
		// Hands out the first untaken tile in array order, so RandomizeTiles sets the draw order.
		// Returns null once every tile is taken.
		for (int i = 0; i < maxTiles; i++) {
			CTile tileBag = tiles[i].GetComponent<CTile>();
            if(!tileBag.IsTakenFromBag)
			{
				tileBag.IsTakenFromBag = true;
				return tiles[i];
			}
        }
		return null;
	}
	//Get one tile of a given letter from the bag
	public GameObject GetTileOfLetter(char letter){
        for (int i = 0; i < maxTiles; i++) {
			CTile tileBag = tiles[i].GetComponent<CTile>();
			if(tileBag.Letter == letter && !tileBag.IsTakenFromBag)
			{
					tileBag.IsTakenFromBag = true;
					return tiles[i];
			}
        }
		return null;
	}
	//ramdomize the order the CTile tiles are in the array
	public void RandomizeTiles(){
		if(!IsBagEmpty){
			for(int i=0;i<tiles.Length;i++)
			{
				// The integer Random.Range(i, Length) picks from i up to Length-1, giving a
				// Fisher–Yates shuffle. The shuffle is skipped when the bag is empty.
				swap(tiles,i,Random.Range(i,tiles.Length));
			}
		}
	}

	//safe method to swap the order of the tiles in the array
	private void swap(GameObject[] arr, int id1, int id2){
		GameObject t = arr[id1];
		arr[id1] = arr[id2];
		arr[id2] = t;
	}
	
	//setter to change all tiles translate index (Vector3.Lerp)
	public void SetTilesTranslationIndex(float Kt){
		foreach(GameObject t in tiles)
		{
			t.GetComponent<CTile>().TranslationCoefficient = Kt;
		}
	}
}
