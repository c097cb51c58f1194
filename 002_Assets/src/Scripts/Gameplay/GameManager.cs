/*
 * Runs a turn-based word game built on tiles. Start loads the dictionary, fills the tile bag,
 * creates the players and can restore a saved game, then starts the first turn. On each turn a bot
 * moves, or a human drags rack tiles onto the board and CheckPlacedTiles validates them; the
 * player can also exchange tiles or skip. Update and OnGUI act on input only when
 * isCntPlayerPlacingWord or isCntPlayerExchanging allows it. An accepted word, an exchange or a
 * skip ends in EndTurn, which commits the tiles, refills the rack, checks whether the game is over
 * and starts BeginNewTurn for the next player. placedTiles is shared between these methods and
 * holds the tiles put down during the current turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Helpers;

public class GameManager : MonoBehaviour {
    private WordManager wordManager = null;

    private bool bGameStarted = false;
    private bool bGameEnded = false;

    public GameObject gameBag = null;
    private CTileBag tileBag;

    public GameObject gameBoard = null;
    private CBoard board;

    public GameObject messageDisplayerObject;
    private MessageDisplayer messageDisplayer;
    private CPlayer[] players;

    /// <summary>
    /// These two flags select the input mode. isCntPlayerPlacingWord enables dragging and the word
    /// commands, and isCntPlayerExchanging enables clicking tiles to swap them. EndTurn clears both
    /// flags.
    /// </summary>
    private bool isCntPlayerPlacingWord;
    private bool isCntPlayerExchanging;
    /// <summary>
    /// Index into players of the player whose turn it is. EndTurn advances it cyclically.
    /// </summary>
    private int  cntPlayerIndex;
    /// <summary>
    /// Tiles placed on the board during the current turn, packed from index 0 up to the player's
    /// TilesPlacedCount.
    /// </summary>
    private CTile[] placedTiles;
    public  int   turnCount;
    public bool assistedGameMove;

    public float exchangeWaitTime = 3.0f;
    /// <summary>
    /// Holds the configured exchange delay, because exchangeWaitTime itself is counted down while
    /// exchanging and EndTurn restores it from here.
    /// </summary>
    private float exchangeWaitTimeSet;
    public float beginTurnWaitTime = 0.5f;

    public bool suppressPlayerLogs = true;

    public float tileTranslationCoefficient = 5.0f;
    public float rackDistanceFromCenter = 12.0f;
    public Color tileColor = Color.green;

    private Ray ray;
    private RaycastHit hit;

    public GUIStyle styleLeftScore;
    public GUIStyle styleRightScore;
    public GUIStyle styleLeftScoreGrey;
    public GUIStyle styleRightScoreGrey;
    private float maxwidth;
    private float maxheight;

    public GUISkin skinRest;
    public GUISkin skinTop;
    public GUISkin skinMiddle;
    public GUISkin skinBottom;

    public AudioClip newGameClip;
    public AudioClip placedTileClip;
    public AudioClip returnTileToRackClip;
    public AudioClip returnAllTilesToRackClip;
    public AudioClip skipTurnClip;
    public AudioClip exchangeTilesClip;
    public AudioClip verifiedWordClip;
    public AudioClip grabTileClip;

    private IEnumerator Start() {
        // WordManager.dictdone is static, so it is reset here first; otherwise the wait loops
        // below could pass before this game's dictionary is loaded.
        WordManager.dictdone = false;

        if (newGameClip) {
            AudioSource.PlayClipAtPoint(newGameClip, Camera.main.transform.position, GameConfig.soundsVolume);
        }

        wordManager     = new WordManager();
        tileBag         = gameBag.GetComponent<CTileBag>();
        board           = gameBoard.GetComponent<CBoard>();
        // The extra slot beyond the rack size lets ReturnTileToRack read placedTiles[i + 1] and
        // clear placedTiles[TilesPlacedCount] while compacting a full set of placed tiles.
        placedTiles     = new CTile[GameConfig.maxTilesInRack + 1]; 
        messageDisplayer= messageDisplayerObject.GetComponent<MessageDisplayer>();
            
        isCntPlayerPlacingWord = false;
        isCntPlayerExchanging  = false;
        cntPlayerIndex         = 0;
        turnCount              = 0;
        exchangeWaitTimeSet    = exchangeWaitTime;

        // The tile set is built from the dictionary's alphabet, so players can be created only
        // after this coroutine finishes.
        yield return StartCoroutine(CreateGameSet(GameConfig.lang));

        while (!WordManager.dictdone) {
            yield return null;
        }

        CreatePlayers(GameConfig.iPlayers, GameConfig.isBotPlayer, GameConfig.maxTilesInRack);

        // When loading, CreatePlayers leaves the racks empty and LoadGameState fills them. It also
        // sets turnCount and cntPlayerIndex before the first turn begins.
        if (GameConfig.loadGame) {
            yield return StartCoroutine(LoadGameState(GameConfig.CurrentGameState));
        }

        StartCoroutine(BeginNewTurn(players[cntPlayerIndex]));

        players[cntPlayerIndex].DraggedTileObj = null;
    }

    private void Update() {
        // The tile-handling input runs only while a human is placing a word. Bot turns and
        // exchanges never set this flag.
        if (isCntPlayerPlacingWord) {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)) {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // Only colliders within 10 units of the camera ray that carry a CTile count as a
                // hit.
                if (Physics.Raycast(ray, out hit, 10.0f) && hit.collider.GetComponent<CTile>() != null) {
                    GameObject o = hit.collider.gameObject;
                    CTile tile   = o.GetComponent<CTile>();

                    // A left click picks up a tile that is draggable from the rack or movable on
                    // the board. The tile is removed from the board's temporary tiles so its old
                    // square is free again.
                    if (Input.GetMouseButtonDown(0) && (tile.IsActiveToDrag || tile.IsActiveToMove)) {
                        players[cntPlayerIndex].DraggedTileObj = o;
                        board.RemoveTempTile(tile);

                        if (grabTileClip) {
                            audio.clip   = grabTileClip;
                            audio.volume = GameConfig.soundsVolume;
                            audio.pitch  = Random.Range(0.8f, 1.2f);
                            audio.Play();
                        }
                    }

                    // A right click on a tile already placed this turn sends it straight back to
                    // the rack. ReturnTileToRack needs DraggedTileObj set, so it is assigned
                    // first.
                    if (Input.GetMouseButtonDown(1) && tile.IsActiveToMove) {
                        board.RemoveTempTile(tile);
                        players[cntPlayerIndex].DraggedTileObj = o;
                        ReturnTileToRack(players[cntPlayerIndex], null, true);
                    }
                }
            }

            if (players[cntPlayerIndex].DraggedTileObj != null) {
                GameObject draggedTile = players[cntPlayerIndex].DraggedTileObj;

                // While the tile is held over the rack area, the rack is rearranged every frame.
                if (Input.GetMouseButton(0) && Coordinates.IsTileInRack((draggedTile.transform.position))) {
                    players[cntPlayerIndex].ArrangeRack();
                }

                // The drop is handled in order. Over the rack, the tile returns quietly. Outside
                // the board, or onto an occupied square, it returns with a message. Otherwise it
                // is placed through SetTileOnBoard, which receives placedTiles and the player.
                if (Input.GetMouseButtonUp(0)) {
                    if (Coordinates.IsTileInRack((draggedTile.transform.position))) {
                        ReturnTileToRack(players[cntPlayerIndex], null, false);
                    } else
                        if (!Coordinates.IsTileInBoard(draggedTile.transform.position)) {
                            ReturnTileToRack(players[cntPlayerIndex], GameConfig.TileOutOfBoardMsg, true);
                        } else
                            if (board.ContainsTileAt(draggedTile.GetComponent<CTile>().BoardCoordinates)) {
                                ReturnTileToRack(players[cntPlayerIndex], GameConfig.PlaceAlreadyFilledMsg, true);
                            } else 
                            {
                                if (placedTileClip) {
                                    audio.clip   = placedTileClip;
                                    audio.volume = GameConfig.soundsVolume;
                                    audio.pitch  = Random.Range(0.8f, 1.2f);
                                    audio.Play();
                                }

                                board.SetTileOnBoard(draggedTile, 
                                                     draggedTile.GetComponent<CTile>().BoardCoordinates,
                                                     placedTiles,
                                                     players[cntPlayerIndex]
                                                    );

                                players[cntPlayerIndex].DraggedTileObj = null;
                            }
                }
            }

            // Enter confirms the word only if at least one tile was placed.
            if (Input.GetKeyUp(KeyCode.Return) && players[cntPlayerIndex].TilesPlacedCount > 0) {
                CheckPlacedTiles(players[cntPlayerIndex]);
            }

            if (Input.GetKeyUp(KeyCode.X)) {
                ExchangePlayerState(players[cntPlayerIndex]);
            }

            if (Input.GetKeyUp(KeyCode.P)) {
                SkipPlayerTurn(players[cntPlayerIndex]);
            }

            if (Input.GetKeyUp(KeyCode.Escape)) {
                RestartPlacingWord(players[cntPlayerIndex], null);
            }
        }

        // ExchangePlayerTiles runs every frame in exchange mode because it also counts down the
        // automatic end of turn.
        if (isCntPlayerExchanging) {
            ExchangePlayerTiles(players[cntPlayerIndex]);

            if (Input.GetKeyUp(KeyCode.Return)) {
                EndTurn(players[cntPlayerIndex]);
            }
        }
    }

    private void OnGUI() {
        // On screens narrower than widthLimit, the GUI is drawn at a virtual width of widthLimit
        // and scaled down uniformly. For example, if Screen.width is half of widthLimit, the scale
        // is 0.5 and maxheight becomes twice Screen.height, so the aspect ratio is kept. The
        // rotation is zero degrees, so the matrix only scales.
        if (Screen.width < GUISettingss.widthLimit) {
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, 
                                       Quaternion.AngleAxis(0, new Vector3(0, 1, 0)), 
                                       new Vector3(1.0f * Screen.width / GUISettingss.widthLimit, 1.0f * Screen.width/GUISettingss.widthLimit, 1.0f)
                                       );
            maxwidth    = GUISettingss.widthLimit;
            maxheight   = GUISettingss.widthLimit * Screen.height / Screen.width;
        } else {
            maxwidth    = Screen.width;
            maxheight   = Screen.height;
        }
        
        GUI.skin = skinRest;

        if (bGameStarted && GameConfig.showControls) {
            if (isCntPlayerPlacingWord) {
                GUI.skin = skinTop;
                // The buttons form a column 170 units from the right edge, centred vertically in
                // 60-unit steps: Enter, Exchange, Skip, and optionally Assisted Move.
                if (GUI.Button(new Rect(maxwidth-170, maxheight/2 - 120, 160, 60), GameConfig.EnterWordStr)) {
                    if (players[cntPlayerIndex].TilesPlacedCount > 0) {
                        CheckPlacedTiles(players[cntPlayerIndex]);    
                    }
                }

                GUI.skin = skinMiddle;
                if (GUI.Button(new Rect(maxwidth-170, maxheight/2 - 60, 160, 60), GameConfig.ExchangeTilesStr)) {
                    ExchangePlayerState(players[cntPlayerIndex]);
                }

                GUI.skin = skinBottom;
                if (GUI.Button(new Rect(maxwidth-170, maxheight/2, 160, 60), GameConfig.SkipTurnStr)) {
                    SkipPlayerTurn(players[cntPlayerIndex]);
                }
                                
                GUI.skin = skinRest;
                if (assistedGameMove && GUI.Button(new Rect(maxwidth-170, maxheight/2+60, 160, 60), GameConfig.AssistedMoveStr)) {
                    MoveBotPlayer(players[cntPlayerIndex]);
                }
            }

            if (isCntPlayerExchanging) 
                if (GUI.Button(new Rect(maxwidth-170, maxheight/2-30, 160, 60), GameConfig.EndTurnStr)) {
                    EndTurn(players[cntPlayerIndex]);
                }
        }

        if (bGameStarted || bGameEnded) {
            // Scores are drawn in pairs. Even indices go on the left and odd ones on the right of
            // the same row, because the inner i++ consumes the partner. With 4 players, 0 and 1
            // sit at maxheight-35 and 2 and 3 at maxheight-65. The current player uses the
            // non-grey style.
            for (int i = 0; i < GameConfig.iPlayers; i++) {
                string points_score = GameConfig.names[i] + ": " + players[i].Score.ToString();
                if (i == cntPlayerIndex)
                    GUI.Label(new Rect(20, maxheight - 35 - (15 * (i)), 180, 40), points_score, styleLeftScore);
                else
                    GUI.Label(new Rect(20, maxheight - 35 - (15 * (i)), 180, 40), points_score, styleLeftScoreGrey);

                if (i + 1 < GameConfig.iPlayers) {
                    i++;

                    points_score = GameConfig.names[i] + ": " + players[i].Score.ToString();
                    if (i == cntPlayerIndex)
                        GUI.Label(new Rect(maxwidth - 200, maxheight - 35 - (15 * (i - 1)), 180, 40), points_score, styleRightScore); 
                    else
                        GUI.Label(new Rect(maxwidth - 200, maxheight - 35 - (15 * (i - 1)), 180, 40), points_score, styleRightScoreGrey); 
                }
            }
        }
    }

    public IEnumerator CreateGameSet(string language_set) {
        // Replaces the WordManager made in Start. The dictionary is read in a separate coroutine
        // and this one polls the static dictdone flag until it is set.
        wordManager = new WordManager();
        StartCoroutine(wordManager.ReadDictionary(language_set));

        while (!WordManager.dictdone) {
           yield return null;
        }

        tileBag.CreateSet(wordManager.TrieDictionary.Alphabet);
        tileBag.SetTilesTranslationIndex(tileTranslationCoefficient);
        tileBag.RandomizeTiles();
    }

    /// <summary>
    /// Each player becomes a new GameObject parented under the scene root object "/Players". Only
    /// index 1 can be made a bot. Setting bGameStarted here turns on the OnGUI controls and scores.
    /// </summary>
    public void CreatePlayers(int playerCount, bool setBotPlayer, int maxTilesInRack) {
        bGameStarted = true;

        players = new CPlayer[playerCount];

        for (int i = 0; i < playerCount; i++) {
            GameObject playerObj = new GameObject("Player" + (i + 1).ToString());
            playerObj.AddComponent<CPlayer>();

            playerObj.transform.parent = transform.Find("/Players");

            players[i] = playerObj.GetComponent<CPlayer>();

            players[i].CreatePlayerRack(maxTilesInRack);
            // Racks are dealt from the bag only for a new game. Each tile's PosOnRack and
            // RackIndex are recorded so it can be returned to its slot later.
            if (!GameConfig.loadGame) 
                for (int j = 0; j < maxTilesInRack; j++) {
                    players[i].Rack[j] = gameBag.GetComponent<CTileBag>().GetTileFromBag();

                    players[i].Rack[j].transform.position = Helpers.Coordinates.GetPosOnRack(j); 
                    
                    players[i].Rack[j].GetComponent<CTile>().PosOnRack  = players[i].Rack[j].transform.position;
                    players[i].Rack[j].GetComponent<CTile>().RackIndex  = j;
                }
                    
            players[i].MoveRackTo(rackDistanceFromCenter, false);

            if (i == 1 && setBotPlayer) {
                players[i].IsBotPlayer = true;
            }

            players[i].LogSuppressor = suppressPlayerLogs;
        }
    }

    /// <summary>
    /// The placing flag is cleared first, so input stops while the result is handled.
    /// RestartPlacingWord turns it back on and EndTurn leaves it off. Code 0 ends the turn. Codes 1
    /// to 6 return the tiles with their own message. Code 4 also makes a bot try again, and any
    /// other code changes nothing more.
    /// </summary>
    private void CheckPlacedTiles(CPlayer player) {
        isCntPlayerPlacingWord = false;
        int resultPlacedCase = board.PlacedTilesCase(placedTiles, player, wordManager);

        if (!suppressPlayerLogs) Debug.Log(resultPlacedCase);

        switch (resultPlacedCase) {
            case 0:
                if (verifiedWordClip) {
                    AudioSource.PlayClipAtPoint(verifiedWordClip, Camera.main.transform.position, GameConfig.soundsVolume);
                }
                EndTurn(player);
                break;
            
            case 1:
                RestartPlacingWord(player, GameConfig.TilesNotAlignedMsg);
                break;
            
            case 2:
                RestartPlacingWord(player, GameConfig.MissTileMsg);
                break;
            
            case 3:
                RestartPlacingWord(player, GameConfig.WordUnderStarMsg);
                break;

            case 4:
                RestartPlacingWord(player, GameConfig.WordBuildingMsg);

                if (player.IsBotPlayer) {
                    MoveBotPlayer(player);
                }
                break;

            case 5:
                RestartPlacingWord(player, GameConfig.MultipleWordsMsg);
                break;

            case 6:
                RestartPlacingWord(player, GameConfig.WordNotFoundMsg);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The bot fills placedTiles itself and is checked like a human. If it found no move, the turn
    /// just ends. This call and CheckPlacedTiles call each other again for as long as the bot's
    /// placement gets code 4.
    /// </summary>
    private void MoveBotPlayer(CPlayer player) {
        player.MoveBotPlayer(wordManager, board, tileBag, placedTiles);
        if (player.BotPlayerMoved) {
            CheckPlacedTiles(player); 
        } else {
            EndTurn(player);
        }
    }

    /// <summary>
    /// Expects player.DraggedTileObj to be set. A tile dragged from the rack just goes back. A tile
    /// that was on the board this turn (IsActiveToMove) is also removed from placedTiles, and the
    /// later entries are shifted down.
    /// </summary>
    public void ReturnTileToRack(CPlayer player, string message, bool playAudioClip) {
        if (returnTileToRackClip && playAudioClip) {
            AudioSource.PlayClipAtPoint(returnTileToRackClip, Camera.main.transform.position, GameConfig.soundsVolume);
        }

        if (message != null) {
            messageDisplayer.DisplayMessage(message);
        }

        CTile tile = player.DraggedTileObj.GetComponent<CTile>();
        player.DraggedTileObj.GetComponent<CTile>().ReturnToRack();
        player.DraggedTileObj = null;
        
        int deleteIndex = 0;

        if (tile.IsActiveToMove) {
            for (int i = 0; i < player.TilesPlacedCount; i++) {
                if (placedTiles[i] == tile) {
                    placedTiles[i] = null;
                    deleteIndex = i;
                }
            }

            // Compacts the list. For example, with [A,B,C] and a count of 3, removing B gives
            // [A,C,null], and the count becomes 2.
            for (int i = deleteIndex; i < player.TilesPlacedCount; i++) {
                placedTiles[i] = placedTiles[i + 1];
            }

            placedTiles[player.TilesPlacedCount] = null;
            player.TilesPlacedCount--;

            tile.IsActiveToDrag  = true;
            tile.IsActiveToMove  = false;
        }
    }

    /// <summary>
    /// Undoes every placement of the current turn and clears the board's temporary tiles.
    /// SetTilesToMove receives the flag's value as it was on entry: false after CheckPlacedTiles
    /// cleared it, and true when Escape is pressed. The player is then left in placing mode.
    /// </summary>
    private void RestartPlacingWord(CPlayer player, string message) {
        if (returnAllTilesToRackClip) {
            AudioSource.PlayClipAtPoint(returnAllTilesToRackClip, Camera.main.transform.position, GameConfig.soundsVolume);
        }

        if (message != null) {
            messageDisplayer.DisplayMessage(message);
        }

        player.ReturnAllTilesToRack(true);

        for (int i = 0; i < player.TilesPlacedCount; i++) {
            placedTiles[i] = null;
        }

        board.ClearTempTiles();
        player.TilesPlacedCount = 0;
        player.SetTilesToDrag(true);
        player.SetTilesToMove(isCntPlayerPlacingWord);
        isCntPlayerPlacingWord = true;
    }

    private void ExchangePlayerTiles(CPlayer player) {
        // A left click on a tile marked for exchange swaps it with a random tile from the bag, up
        // to one rack's worth of tiles per turn. The player can end the turn with Enter or the
        // button, and once the rack is exhausted the turn ends by itself after exchangeWaitTime
        // seconds.
        if (Input.GetMouseButtonUp(0) && players[cntPlayerIndex].TilesExchangedCount < GameConfig.maxTilesInRack) {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 10.0f)) {
                GameObject o = hit.collider.gameObject;
                if (o.GetComponent<CTile>().IsActiveToExchange) {
                    player.ExchangeTile(tileBag.GetTileFromBag(), o.GetComponent<CTile>().RackIndex);
                    player.TilesExchangedCount++;
                }

                if (player.TilesExchangedCount == GameConfig.maxTilesInRack) {
                    messageDisplayer.DisplayMessage(GameConfig.AllTilesExchangedMsg);
                }
            }
        }

        if (players[cntPlayerIndex].TilesExchangedCount == GameConfig.maxTilesInRack) {
            exchangeWaitTime -= Time.deltaTime;
            if (exchangeWaitTime <= 0) {
                EndTurn(player);
            }
        }
    }

    /// <summary>
    /// Returns true only when every player has skipped at least twice. The count is kept across
    /// turns here unless CPlayer resets it.
    /// </summary>
    private bool PlayersSkippedTwice() {
        foreach (CPlayer player in players) {
            if (player.TurnsSkipped < 2) {
                return false;
            }
        }

        return true;
    }

    private void HidePlayersRack(float distance) {
        foreach (CPlayer player in players) {
            player.MoveRackTo(distance, true);
        }
    }

    /// <summary>
    /// Reads fields split on splitChar in this order: turn count; current index; then for each
    /// player, in array order, the score, turns skipped, tile count and that many letters; then the
    /// board tile count followed by four fields per tile. Numbers must fit in a short, and each
    /// letter field must hold exactly one character for Convert.ToChar.
    /// </summary>
    private IEnumerator LoadGameState(string loadState) {
        yield return new WaitForSeconds(beginTurnWaitTime);

        string[] data = loadState.Split(GameConfig.splitChar);

        int m_i = 0;
        turnCount = System.Convert.ToInt16(data[m_i]); m_i++;
        cntPlayerIndex = System.Convert.ToInt16(data[m_i]); m_i++;

        /* Read Players */
        int tilesCount = 0;
        foreach (CPlayer pl in players) {
            pl.Score = System.Convert.ToInt16(data[m_i]); m_i++;
            pl.TurnsSkipped = System.Convert.ToInt16(data[m_i]); m_i++;
            tilesCount = System.Convert.ToInt16(data[m_i]); m_i++;

            // The rack is cleared first, so slots past the saved tile count stay null.
            for (int i = 0; i < GameConfig.maxTilesInRack; i++) {
                pl.Rack[i] = null;
            }

            for (int i = 0; i < tilesCount; i++) {
                pl.Rack[i] = tileBag.GetTileOfLetter(System.Convert.ToChar(data[m_i])); m_i++;

                pl.Rack[i].transform.position = Helpers.Coordinates.GetPosOnRack(i); 
                    
                pl.Rack[i].GetComponent<CTile>().PosOnRack  = pl.Rack[i].transform.position;
                pl.Rack[i].GetComponent<CTile>().RackIndex  = i;
            }
        }

        HidePlayersRack(rackDistanceFromCenter);

        /* Read Tiles from Board */
        tilesCount = System.Convert.ToInt16(data[m_i]); m_i++;
        for (int i = 0; i < tilesCount; i++) {
            char letter = System.Convert.ToChar(data[m_i]);

            GameObject tileObj;
            // The second field of a board tile is 0 for a blank tile. A blank is taken from the
            // bag and relabelled with the saved letter, so the bag keeps the right letter counts.
            if (System.Convert.ToInt16(data[m_i + 1]) == 0) {
                tileObj = tileBag.GetTileOfLetter(GameConfig.cBlankTile);
                tileObj.GetComponent<CTile>().ChangeLetter(letter);
            } else {
                tileObj = tileBag.GetTileOfLetter(letter); 
            }

            Vector2 boardCoord = new Vector2(System.Convert.ToInt16(data[m_i + 2]), System.Convert.ToInt16(data[m_i + 3]));
            tileObj.transform.position = Helpers.Coordinates.BoardCoordToPos(boardCoord);
            tileObj.GetComponent<CTile>().BoardCoordinates = boardCoord;

            board.AddTile(tileObj.GetComponent<CTile>());
            m_i += 4;
        }

        // Once a saved game already has a tile on the centre square (0,0), it is no longer the
        // first turn.
        if (board.IsFirstTurn && board.ContainsTileAt(Vector2.zero)) {
            board.IsFirstTurn = false;
        }
    }

    private void PlacePlayerState(CPlayer player) {
        isCntPlayerPlacingWord = true;
        player.SetTilesToDrag(true);
    }
 
    private void ExchangePlayerState(CPlayer player) {
        if (exchangeTilesClip) {
            AudioSource.PlayClipAtPoint(exchangeTilesClip, Camera.main.transform.position, GameConfig.soundsVolume);
        }

        // With an empty bag, only a message is shown and the mode stays unchanged.
        if (tileBag.IsBagEmpty) {
            messageDisplayer.DisplayMessage(GameConfig.EmptyBagMsg);
        } else {
            // RestartPlacingWord sets isCntPlayerPlacingWord to true, so the flags are set after
            // it to switch to exchange mode.
            RestartPlacingWord(player, null);

            player.SetTilesToExchange(true);
            player.SetTilesToDrag(false);
            player.SetTilesToMove(false);

            tileBag.RandomizeTiles();

            isCntPlayerExchanging  = true;
            isCntPlayerPlacingWord = false;
        }
    }

    public void SkipPlayerTurn(CPlayer player) {
        if (skipTurnClip) {
            AudioSource.PlayClipAtPoint(skipTurnClip, Camera.main.transform.position, GameConfig.soundsVolume);
        }

        RestartPlacingWord(player, null);

        player.ReturnAllTilesToRack(false);
        // TurnsSkipped feeds PlayersSkippedTwice, which can end the game in EndTurn.
        player.TurnsSkipped++;
        EndTurn(player);
    }

    /// <summary>
    /// The order matters. The placed tiles are committed to the board, the placedTiles entries are
    /// cleared using TilesPlacedCount before ResetStats runs, and only then is the rack refilled.
    /// After that the game ends if the bag and rack are both empty, or the bag is empty and no word
    /// can be built, or everyone has skipped twice.
    /// </summary>
    public void EndTurn(CPlayer player) {
        if (!suppressPlayerLogs) {
            Debug.Log("-------- END TURN --------");
        }

        turnCount++;
        GameConfig.turns = turnCount;
        exchangeWaitTime = exchangeWaitTimeSet;
        isCntPlayerPlacingWord = false;
        isCntPlayerExchanging  = false;

        player.RemoveTiles();

        if (board.IsFirstTurn && board.ContainsTileAt(Vector2.zero)) {
            board.IsFirstTurn = false;
        }

        board.AddTilesToBoard();

        for (int i = 0; i < player.TilesPlacedCount; i++) {
            placedTiles[i] = null;
        }
                
        player.ResetStats();
        
        tileBag.RandomizeTiles();
        player.DrawTilesFromBag(tileBag, cntPlayerIndex); 

        if ((tileBag.IsBagEmpty && player.IsRackEmpty) || 
            (tileBag.IsBagEmpty && !player.IsAbleToBuildWords(wordManager, board)) || 
            PlayersSkippedTwice()) {

            EndGame(player);
        } else {
            // The player index wraps around. With 2 players it goes 0, 1, 0.
            if (cntPlayerIndex < GameConfig.iPlayers - 1) {
                cntPlayerIndex++;
            } else {
                cntPlayerIndex = 0;
            }

            StartCoroutine(BeginNewTurn(players[cntPlayerIndex]));
        }
    }

    /// <summary>
    /// The game is saved after the short delay and before the player acts, so a loaded game resumes
    /// at the start of this turn.
    /// </summary>
    public IEnumerator BeginNewTurn(CPlayer player) {
        messageDisplayer.DisplayMessage("Your turn " +  GameConfig.names[cntPlayerIndex]);
        HidePlayersRack(rackDistanceFromCenter);

        yield return new WaitForSeconds(beginTurnWaitTime);

        GameConfig.SaveGameState(turnCount, cntPlayerIndex, players, board.Tiles);

        if (player.IsBotPlayer) {
            player.SetTilesToDrag(true); // Bot ma zawsze aktywne dragowanie
            MoveBotPlayer(player);
        } else {
            player.ReturnAllTilesToRack(true);
            PlacePlayerState(player);
        }
    }

    /// <summary>
    /// Clears the saved game. Each player loses the value of the tiles left in their rack, never
    /// dropping below 0. If the player who ended the game has an empty rack, they gain the sum of
    /// every rack. For example, if the other racks hold 5 and 3, those players lose 5 and 3 and the
    /// finisher gains 8.
    /// </summary>
    private void EndGame(CPlayer player) {
        bGameStarted = false;
        bGameEnded = true;

        GameConfig.ClearGameState();

        int sumOfAllTiles = 0, tilesValueSum = 0;
        foreach (CPlayer otherPlayer in players) {
            for (int i = 0; i < GameConfig.maxTilesInRack; i++) {
                if (otherPlayer.Rack[i] != null) {
                    tilesValueSum += otherPlayer.Rack[i].GetComponent<CTile>().Value;
                }
            }
            
            if (otherPlayer != player || (otherPlayer == player && !player.IsRackEmpty)) {
                otherPlayer.Score -= tilesValueSum;
                if (otherPlayer.Score < 0) {
                    otherPlayer.Score = 0;
                }
            }

            sumOfAllTiles += tilesValueSum;
            tilesValueSum = 0;
        }

        if (player.IsRackEmpty) {
            player.Score += sumOfAllTiles;
        }

        // Znajdz zwyciezce
        int maxScore = 0, maxScoreIndex = 1;
        // The comparison is <=, so a tie goes to the later player, and if all scores are 0 the
        // last player wins. maxScoreIndex is 1-based for the message.
        for (int i = 0; i < GameConfig.iPlayers; i++) {
            if (maxScore <= players[i].Score) {
                maxScore = players[i].Score;
                maxScoreIndex = i + 1;
            }
        }

        string endMsg = "Player " + maxScoreIndex.ToString() + " wins!";
        messageDisplayer.DisplayMessage(endMsg);
    }
}
