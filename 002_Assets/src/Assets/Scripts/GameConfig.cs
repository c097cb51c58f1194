/*
 * Holds game-wide settings and interface text as static fields, so any script can read them
 * without a reference to this component. On Start, the component fills the button and message
 * strings and decides whether a saved state should be loaded. When manageSettings is set, it also
 * copies its inspector choices (player count, dictionary language, bot and message toggles) into
 * the static fields. SaveGameState flattens the turn data, each player's rack and every board tile
 * into one string held in CurrentGameState. ClearGameState resets that string to a lone split
 * character, which Start treats as "nothing saved".
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Game configuration file.
/// </summary>
[System.Serializable]
public class GameConfig : MonoBehaviour
{
    /// <summary>
    /// The selected language.
    /// </summary>
    public static string lang;

    /// <summary>
    /// When false, Start leaves iPlayers, lang, isBotPlayer and the three display flags at their
    /// static values and ignores the inspector fields below.
    /// </summary>
    public bool manageSettings;

    public enum Languages
    {
        English,
        French,
        German,
        Italian,
        Japanese,
        Portuguese,
        Spanish
    };

    /// <summary>
    /// Start maps this to a two-letter code stored in lang; for example, French becomes "fr".
    /// </summary>
    public Languages dictionaryLanguage;

    public enum GameMode
    {
        Two,
        Four
    };

    /// <summary>
    /// Start maps this to iPlayers: Two gives 2 and Four gives 4.
    /// </summary>
    public GameMode PlayersCount;

    /// <summary>
    /// Copied to isBotPlayer only when manageSettings is on. If isBotPlayer ends up true, Start
    /// renames the second player.
    /// </summary>
    public bool addBotPlayer = true;

    public bool showRightControls = true;

    public bool showGameplayMessages = true;

    public bool enableScrollingMessages = true;

    /// <summary>
    /// The size of the tile. Maybe used for scaling purposes.
    /// </summary>
    public static float tileSize = 0.4f;

    /// <summary>
    /// The rack point in the game, where the tiles will be placed.
    /// </summary>
    public static Vector2 rackAnchor = new Vector2(-tileSize * 6, -tileSize * 8.5f);

    /// <summary>
    /// The tile distance. Space between the tiles in the rack.
    /// </summary>
    public static float tileDist = tileSize * 2;

    /// <summary>
    /// The number of tiles in the game.
    /// </summary>
    public static int maxTiles = 100;

    /// <summary>
    /// The size of the 'square' (board). Maybe used for scaling purposes.
    /// </summary>
    public static float squareSize = 6f;

    /// <summary>
    /// The number of board tiles.
    /// </summary>
    public static int squareTiles = 15;

    /// <summary>
    /// The max player tiles in the rack.
    /// </summary>
    public static int maxTilesInRack = 7;

    /// <summary>
    /// The blank tile's letter.
    /// </summary>
    public static char cBlankTile = '?';

    public static string secretWord = "bakno";

    /// <summary>
    /// The number of players.
    /// </summary>
    public static int iPlayers = 2;

    /// <summary>
    /// Whether the player is a bot.
    /// </summary>
    public static bool isBotPlayer = true;

    /// <summary>
    /// The bot level.
    /// </summary>
    public static int botLevel = 0;

    /// <summary>
    /// The number of game turns.
    /// </summary>
    public static int turns = 0;

    /// <summary>
    /// Runtime copies of showRightControls, showGameplayMessages and enableScrollingMessages. They
    /// keep these true defaults unless manageSettings is on.
    /// </summary>
    public static bool showControls = true;
    public static bool showMessages = true;
    public static bool scrollMessages = true;

    // Message list
    private static string startGame, placeWord, exchangeTiles, endTurn, skipTurn, allTilesExchanged, enterWord, assistedMove;
    /// <summary>
    /// These backing fields stay null until Start runs, so the getters below return null if they
    /// are read earlier.
    /// </summary>
    private static string emptyWord, firstWordAtCenter, placeTileNear, placeAlreadyFilled, tileOutOfBoard;
    private static string tilesNotAligned, multipleWords, wordUnderStar, missTile, wordNotFound, wordBuilding;
    private static string emptyBag, finishGame, restartGame;

    public static string StartGameStr { get { return startGame; } }
    public static string PlaceWordStr { get { return placeWord; } }
    public static string ExchangeTilesStr { get { return exchangeTiles; } }
    public static string SkipTurnStr { get { return skipTurn; } }
    public static string EndTurnStr { get { return endTurn; } }
    public static string EnterWordStr { get { return enterWord; } }
    public static string AssistedMoveStr { get { return assistedMove; } }
    public static string FinishGameStr { get { return finishGame; } }
    public static string RestartGameStr { get { return restartGame; } }

    public static string AllTilesExchangedMsg { get { return allTilesExchanged; } }
    public static string EmptyWordMsg { get { return emptyWord; } }
    public static string FirstWordAtCenterMsg { get { return firstWordAtCenter; } }
    public static string PlaceTileNearMsg { get { return placeTileNear; } }
    public static string PlaceAlreadyFilledMsg { get { return placeAlreadyFilled; } }
    public static string TileOutOfBoardMsg { get { return tileOutOfBoard; } }
    public static string TilesNotAlignedMsg { get { return tilesNotAligned; } }
    public static string MultipleWordsMsg { get { return multipleWords; } }
    public static string WordUnderStarMsg { get { return wordUnderStar; } }
    public static string MissTileMsg { get { return missTile; } }
    public static string WordNotFoundMsg { get { return wordNotFound; } }
    public static string WordBuildingMsg { get { return wordBuilding; } }
    public static string EmptyBagMsg { get { return emptyBag; } }

    //Set message values
    void Start()
    {
        //Buttons
        startGame = "Start Game";
        placeWord = "Place Word";
        exchangeTiles = "Exchange Tiles";
        endTurn = "End Turn";
        skipTurn = "Pass Turn";
        enterWord = "Enter Word";
        assistedMove = "Assisted Move";
        finishGame = "Finish Game";
        restartGame = "Restart Game";

        //Game messages
        emptyWord = "Empty word";
        firstWordAtCenter = "Place first word over the K-cell";
        placeTileNear = "Place tiles close to each other";
        placeAlreadyFilled = "Cell not empty";
        tileOutOfBoard = "Place tiles inside the board";
        multipleWords = "One or more words were not found";
        tilesNotAligned = "Tiles are not aligned";
        allTilesExchanged = "All tiles were exchanged";
        // Uses the same text as firstWordAtCenter.
        wordUnderStar = "Place first word over the K-cell";
        missTile = "Some tiles are missing";
        wordNotFound = "Word not found";
        wordBuilding = "Word must use a tile on the board";
        emptyBag = "The tiles bag is empty";

        // A saved state is any value other than the lone split character stored by the static
        // initializer and by ClearGameState. If SaveGameState stored something else earlier,
        // loadGame becomes true here.
        if (CurrentGameState != splitChar.ToString())
            loadGame = true;
        else
            loadGame = false;

        if (manageSettings)
        {
            if (PlayersCount == GameMode.Two)
                iPlayers = 2;
            else if (PlayersCount == GameMode.Four)
                iPlayers = 4;

            // There is no else branch, so if no case matches, lang keeps its previous value.
            if (dictionaryLanguage == Languages.English)
                lang = "en";
            else if (dictionaryLanguage == Languages.French)
                lang = "fr";
            else if (dictionaryLanguage == Languages.German)
                lang = "de";
            else if (dictionaryLanguage == Languages.Italian)
                lang = "it";
            else if (dictionaryLanguage == Languages.Japanese)
                lang = "jp";
            else if (dictionaryLanguage == Languages.Portuguese)
                lang = "pt";
            else if (dictionaryLanguage == Languages.Spanish)
                lang = "es";

            isBotPlayer = addBotPlayer;
            showControls = showRightControls;
            showMessages = showGameplayMessages;
            scrollMessages = enableScrollingMessages;
        }

        // Runs whether or not manageSettings is on. With the default isBotPlayer of true, the
        // second player's name becomes "Computer".
        if (isBotPlayer)
            names[1] = "Computer";
    }

    /// <summary>
    /// Appends fields in a fixed order: turns and the current player index; then, for each player,
    /// the score, skipped turns, tile count and the letters of its occupied rack slots; then the
    /// board tile count and each tile's letter, value and board coordinates. Anything that reads
    /// the string must consume the fields in this same order.
    /// </summary>
    public static void SaveGameState(int turns, int cntPlayerIndex, CPlayer[] players, Hashtable tiles)
    {
        string gameState = Helpers.Texts.ToSaveFormat(turns) + Helpers.Texts.ToSaveFormat(cntPlayerIndex);

        foreach (CPlayer oPlayer in players)
        {
            // TilesCount is written before the rack letters, so a reader can use it to know how
            // many letters follow for this player.
            gameState += Helpers.Texts.ToSaveFormat(oPlayer.Score) + Helpers.Texts.ToSaveFormat(oPlayer.TurnsSkipped) + Helpers.Texts.ToSaveFormat(oPlayer.TilesCount);

            // Empty slots are skipped rather than written, so gaps in the rack are not kept. A
            // rack with letters in slots 0 and 3 saves just two letters.
            for (int i = 0; i < maxTilesInRack; i++)
                if (oPlayer.Rack[i] != null)
                    gameState += Helpers.Texts.ToSaveFormat(oPlayer.Rack[i].GetComponent<CTile>().Letter);            
        }

        gameState += Helpers.Texts.ToSaveFormat(tiles.Count);

        // Only the Hashtable keys are saved and the values are ignored. Hashtable enumeration
        // order is not fixed, so the tile order in the string can differ between saves of the same
        // board.
        foreach (CTile oTile in tiles.Keys)
            gameState +=
                Helpers.Texts.ToSaveFormat(oTile.Letter) +
                Helpers.Texts.ToSaveFormat(oTile.Value) +
                Helpers.Texts.ToSaveFormat(oTile.BoardCoordinates);

        // The state is kept only in this static field; this method does not write it anywhere
        // else.
        CurrentGameState = gameState;
    }

    public static void ClearGameState()
    {
        // Restores the "no saved game" marker that Start compares against.
        CurrentGameState = splitChar.ToString();
        loadGame = false;
    }

    /// <summary>
    /// Declared before CurrentGameState because static initializers run in textual order, so
    /// CurrentGameState reads '|' here rather than the default char.
    /// </summary>
    public static char splitChar = '|';
    /// <summary>
    /// Start overwrites index 1 when a bot player is active.
    /// </summary>
    public static string[] names = new string[] { "Player 1", "Player 2", "Player 3", "Player 4" };
    public static string CurrentGameState = splitChar.ToString();
    public static bool loadGame = false;
    public static float soundsVolume = 1.0f;
}
