/*
 * Holds the per-language alphabet and word-list assets assigned in the Inspector and copies them
 * into static fields at Start, so WordManager can read them without a scene reference; Start must
 * run before ReadDictionary reads them.
 */
using UnityEngine;

public class TextAssets : MonoBehaviour
{
    public TextAsset germanAlphabet;
    public TextAsset englishAlphabet;
    public static TextAsset alfen;
    public TextAsset spanishAlphabet;
    public static TextAsset alfes;
    public TextAsset frenchAlphabet;
    public static TextAsset alffr;
    public TextAsset italianAlphabet;
    public static TextAsset alfit;
    public TextAsset japaneseAlphabet;
    public static TextAsset alfjp;
    public TextAsset portugueseAlphabet;
    public static TextAsset alfpt;

    public TextAsset englishDictionary;
    public static TextAsset dicen;
    public TextAsset frenchDictionary;
    public static TextAsset dicfr;
    public TextAsset germanDictionary;
    public static TextAsset dicde;
    public TextAsset italianDictionary;
    public static TextAsset dicit;
    public TextAsset japaneseDictionary;
    public static TextAsset dicjp;
    public TextAsset portugueseDictionary;
    public static TextAsset dicpt;
    public TextAsset spanishDictionary;
    public static TextAsset dices;

    public static TextAsset alfde;

    public static bool kill;
	
	private void Update (){
		
		// Set by ReadDictionary once the word list is split; Destroy(this) removes only this
		// component, and since kill stays set, any instance removes itself at its next Update.
		if (kill){
			Destroy(this);}
	}
	
    void Start()
    {
        alfde = germanAlphabet;
        alfen = englishAlphabet;
        alfes = spanishAlphabet;
        alffr = frenchAlphabet;
        alfit = italianAlphabet;
        alfjp = japaneseAlphabet;
        alfpt = portugueseAlphabet;

        dicde = germanDictionary;
        dicen = englishDictionary;
        dices = spanishDictionary;
        dicfr = frenchDictionary;
        dicit = italianDictionary;
        dicjp = japaneseDictionary;
        dicpt = portugueseDictionary;
    }
}
