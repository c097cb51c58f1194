/*
 * Builds a character trie dictionary for one language and uses it to find words for a computer
 * player. WordManager.ReadDictionary takes the tile letters from an alphabet XML asset as the
 * trie's alphabet, then inserts every line of the matching word list; lookups walk the trie one
 * letter at a time from the root. AnagramSolver walks the trie alongside a pool of letters, while
 * GetWord fills blank positions and picks one matching word at random. CTrie keeps its walk
 * position and loop counters in fields shared by insertion and lookup, so these calls must not
 * overlap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using System.Xml;
using System.IO;
using System.Diagnostics;

public class CTrieNode
{
    public char letter;
    // pointers to other nodes
    public CTrieNode[] children;
    public bool isWordEnd;

    /// <summary>
    /// Root form: one slot per alphabet letter, left null until CTrie fills them; '?' only marks
    /// that the root holds no letter.
    /// </summary>
    public CTrieNode(int alphabetLength)
    {
        children = new CTrieNode[alphabetLength];
        letter = '?';
    }

    /// <summary>
    /// Inner nodes start with no children; CTrie appends them one at a time as words are inserted.
    /// </summary>
    public CTrieNode(char letter)
    {
        children = new CTrieNode[0];
        this.letter = letter;
    }

    public bool Contains(char c)
    {
        for (sbyte i = 0; i < children.Length; i++)
        {
            if (c == children[i].letter)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// On a hit m is the child's index; on a miss it ends equal to children.Length.
    /// </summary>
    public bool Contains2(ref int m, ref char c)
    {
        m = 0;
        while (m < children.Length)
        {
            if (c == children[m].letter)
            {
                return true;
            }
            m = m + 1;
        }
        return false;
    }



    /// <summary>
    /// Rescans from zero instead of reusing m from Contains2; returns null on a miss.
    /// </summary>
    public CTrieNode GetChild2(ref int m, ref char c)
    {
        m = 0;
        while (m < children.Length)
        {
            if (c == children[m].letter)
            {
                return children[m];
            }
            m = m + 1;
        }
        return null;
    }

    public CTrieNode GetChild(char c)
    {
        for (sbyte i = 0; i < children.Length; i++)
        {
            if (c == children[i].letter)
            {
                return children[i];
            }
        }
        return null;
    }
}

/// <summary>
/// The root gets one prebuilt child per alphabet letter; nodeCount counts only nodes added by
/// insertion, not those root children.
/// </summary>
public class CTrie
{
    private CTrieNode root;
    private CTrieNode cNode;
    public int nodeCount;
    private char[] alphabet;

    /// <summary>
    /// Scratch counters: InsertWord and Contains use i, the per-letter helpers use j, and
    /// InsertNode uses n.
    /// </summary>
    int i;
    int j;
    int n;

    public CTrie(char[] alphabet)
    {
        this.alphabet = alphabet;
        this.root = new CTrieNode(this.alphabet.Length);
        i = 0;
        while (i < alphabet.Length)
        {
            root.children[i] = new CTrieNode(alphabet[i]);
            i++;
        }
    }

    public CTrieNode Root
    {
        get
        {
            return root;
        }
    }

    public char[] Alphabet
    {
        get
        {
            return alphabet;
        }
    }

    /// <summary>
    /// Lowercases first; the char[] overload does not, so its letters must already match the
    /// alphabet's case.
    /// </summary>
    public void InsertWord(string word)
    {
        char[] step = word.ToLower().ToCharArray();
        InsertWord(ref step);
    }
    public void InsertWord(ref char[] letters)
    {
        cNode = root;
        for (i = 0; i < letters.Length; i++)
        {
            InsertNode(ref letters[i]);

        }
        // An empty word leaves cNode at the root, so a blank line in a word list makes the empty
        // word count as found.
        cNode.isWordEnd = true;

    }

    /// <summary>
    /// A letter not in the alphabet creates nothing and leaves cNode where it was, so it is
    /// skipped: "ab" followed by a carriage return is stored as "ab".
    /// </summary>
    private void InsertNode(ref char letter)
    {
        if (cNode.Contains2(ref j, ref letter) == true)
        {
            cNode = cNode.GetChild2(ref j, ref letter);
        }
        else
        {
            for (n = 0; n < this.alphabet.Length; n++)
            {
                if (letter == alphabet[n])
                {
                    Array.Resize(ref cNode.children, cNode.children.Length + 1);
                    cNode.children[cNode.children.Length - 1] = new CTrieNode(letter);

                    nodeCount++;

                    cNode = cNode.children[cNode.children.Length - 1];

                    break;
                }
            }

        }
    }

    public bool Contains(string word)
    {
        return Contains(word.ToLower().ToCharArray());
    }

    /// <summary>
    /// Letters are not lowercased here, and unlike insertion, a letter outside the alphabet is not
    /// skipped, so it makes the lookup fail.
    /// </summary>
    public bool Contains(char[] wordLetters)
    {
        CTrieNode cNode = this.root;
        bool containsWord = true;

        for (i = 0; i < wordLetters.Length; i++)
        {
            Contains(ref wordLetters[i], ref cNode);

            if (cNode == null)
            {
                containsWord = false;
                break;
            }
        }

        // A full walk still fails unless a word ends at the last node, so "ca" is false when only
        // "cat" was inserted.
        if (cNode == null || cNode.isWordEnd == false)
            containsWord = false;

        return containsWord;
    }

    public void Contains(ref char c, ref CTrieNode node)
    {
        if (node.Contains2(ref j, ref c) == true)
        {
            node = node.GetChild2(ref j, ref c);
        }
        else
        {
            node = null;
        }
    }
}

public class WordManager
{

    /// <summary>
    /// Set false while ReadDictionary builds the trie and true only after every word is inserted.
    /// </summary>
    public static bool dictdone = false;

    private CTrie trieDictionary;

    #region Properties
    public CTrie TrieDictionary
    {
        get
        {
            return trieDictionary;
        }
    }

    #endregion

    #region Setup
    /// <summary>
    /// Coroutine: the language code picks both the word list and the alphabet asset, with the
    /// English alphabet reader as the default. Tile letters are joined in document order, which
    /// matters because FindWords treats the first one as a blank.
    /// </summary>
    public IEnumerator ReadDictionary(string language)
    {
        string[] words = null;
        XmlTextReader reader = new XmlTextReader(new StringReader(TextAssets.alfen.text));
        if (language == "en")
        {
            words = TextAssets.dicen.text.Split('\n');
            reader = Helpers.Texts.GetReader(TextAssets.alfen);
        }
        if (language == "de")
        {
            words = TextAssets.dicde.text.Split('\n');
            reader = Helpers.Texts.GetReader(TextAssets.alfde);
        }
        if (language == "es")
        {
            words = TextAssets.dices.text.Split('\n');
            reader = Helpers.Texts.GetReader(TextAssets.alfes);
        }
        if (language == "fr")
        {
            words = TextAssets.dicfr.text.Split('\n');
            reader = Helpers.Texts.GetReader(TextAssets.alffr);
        }
        if (language == "it")
        {
            words = TextAssets.dicit.text.Split('\n');
            reader = Helpers.Texts.GetReader(TextAssets.alfit);
        }
        if (language == "jp")
        {
            words = TextAssets.dicjp.text.Split('\n');
            reader = Helpers.Texts.GetReader(TextAssets.alfjp);
        }
        if (language == "pt")
        {
            words = TextAssets.dicpt.text.Split('\n');
            reader = Helpers.Texts.GetReader(TextAssets.alfpt);
        }

        reader.XmlResolver = null;

        StringBuilder inputAlphabet = new StringBuilder();
        while (reader.Read())
        {
            if (reader.IsStartElement("tile"))
            {
                inputAlphabet.Append(reader.GetAttribute("letter"));
            }
        }
        char[] alphabet = inputAlphabet.ToString().ToCharArray();
        trieDictionary = new CTrie(alphabet);

        // The words are already split into strings; kill makes TextAssets remove itself on its
        // next Update, and the yields give it a frame before unused assets are unloaded.
        dictdone = false;
        TextAssets.kill = true;
        yield return null;
        UnityEngine.Resources.UnloadUnusedAssets();
        yield return null;

        char[] charArray = null;

        // All words are inserted in one frame without yielding.
        for (int i = 0; i < words.Length; i++)
        {
            charArray = words[i].ToLower().ToCharArray();
            trieDictionary.InsertWord(ref charArray);
        }

        dictdone = true;

        UnityEngine.Debug.Log(inputAlphabet);

        UnityEngine.Debug.Log(words.Length + " words in " + trieDictionary.nodeCount + " nodes");
        words = null;
    }


    #endregion

    #region Anagram

    /// <summary>
    /// dicRoot is the trie node reached by the prefix word, so only letters with a child there
    /// extend it. Each extension is rechecked from the root and kept if it is a whole word within
    /// the length cap for GameConfig.botLevel: 0 up to 4 letters, 1 up to 6, 2 any; other levels
    /// keep none.
    /// </summary>
    public void AnagramSolver(ArrayList anagramList, ArrayList letterList, int iDepth, string word, CTrieNode dicRoot)
    {
        if (dicRoot == null)
            return;

        string newWord;

        // Recursion works on this copy so removing letters does not disturb the foreach over
        // letterList.
        ArrayList copyLetterList = new ArrayList(letterList.Count);

        foreach (char letter in letterList)
        {
            copyLetterList.Add(letter);
        }



        foreach (char letter in letterList)
        {
            if (dicRoot.Contains(letter))
            {
                newWord = word + letter.ToString();

                if (TrieDictionary.Contains(newWord.ToLower().ToCharArray()))
                {
                    if (GameConfig.botLevel == 0 && newWord.Length <= 4)
                    {
                        anagramList.Add(newWord);
                    }
                    if (GameConfig.botLevel == 1 && newWord.Length <= 6)
                    {
                        anagramList.Add(newWord);
                    }
                    if (GameConfig.botLevel == 2)
                    {
                        anagramList.Add(newWord);
                    }


                }
                // One occurrence is removed for the deeper call and then put back; repeated
                // letters in the pool are each tried, so the same word can be added more than
                // once.
                copyLetterList.Remove(letter);

                AnagramSolver(anagramList, copyLetterList, iDepth + 1, newWord, dicRoot.GetChild(letter));
                copyLetterList.Add(letter);
            }
        }
    }


    public bool SearchWord(string word)
    {
        bool b = false;

        var watch = new Stopwatch();

        watch.Start();

        if (TrieDictionary.Contains(word.ToLower().ToCharArray()))
        {
            b = true;
        }
        watch.Stop();

        UnityEngine.Debug.Log("Time taken for the search: " + watch.Elapsed.TotalSeconds + "s");

        return b;
    }

    // game
    public string GetWord(string playerWord)
    {
        // Random.Range with int bounds excludes the upper bound, so the index is always valid; an
        // empty string means no match.
        var watch = new Stopwatch();

        watch.Start();

        string botWord = string.Empty;
        ArrayList wordList = new ArrayList();

        FindWords(playerWord, wordList);

        if (wordList.Count > 0)
        {
            int i = UnityEngine.Random.Range(0, wordList.Count);
            botWord = (string)wordList[i];
        }

        watch.Stop();

        UnityEngine.Debug.Log("Time taken to get the word: " + watch.Elapsed.TotalSeconds + "s");

        return botWord;
    }

    /// <summary>
    /// Each position whose character equals Alphabet[0] is a blank, tried with every other alphabet
    /// letter. A filled word in the trie is added; otherwise it is passed back in to fill its
    /// remaining blanks. With blank B, "cBt" becomes c+Alphabet[1]+t, c+Alphabet[2]+t, and so on.
    /// </summary>
    private void FindWords(string word, ArrayList wordList)
    {

        char[] characters = word.ToCharArray();

        int pos = 0;

        foreach (char c in word)
        {
            // The test reads the original word, but characters is not restored, so a finished
            // blank keeps the last alphabet letter while later blanks are tried.
            if (c == TrieDictionary.Alphabet[0])
            {
                for (int l = 1; l < TrieDictionary.Alphabet.Length; l++)
                {
                    characters[pos] = TrieDictionary.Alphabet[l];

                    if (TrieDictionary.Contains(RewriteWord(characters).ToLower().ToCharArray()))
                    {
                        wordList.Add(RewriteWord(characters));
                    }
                    else
                    {
                        FindWords(RewriteWord(characters), wordList);
                    }
                }
            }
            pos++;
        }
    }

    private string RewriteWord(char[] letters)
    {
        string returnWord = string.Empty;
        foreach (char c in letters)
        {
            returnWord += c.ToString();
        }
        return returnWord;
    }

    /// <summary>
    /// Counts the number of times a character is found in a string.
    /// </summary>
    /// <param name="word">The world to be counted.</param>
    /// <param name="c">The character that we are trying to count.</param>
    /// <returns>The number of times the character c was found in the word.</returns>
    public int CountChar(string word, char c)
    {
        // Exact, case-sensitive comparison; an empty word gives 0.
        int count = 0;

        foreach (char letter in word)
        {
            if (letter == c)
            {
                count++;
            }
        }

        return count;
    }

    #endregion

}
